/*
 * Bake step view bound to FreezeRusticRecipeStep, with a generic form for subclasses.
 */
using System.Security;

public class FreezeRusticStepView : FreezeRusticStepView<FreezeRusticRecipeStep>
{
}

public class FreezeRusticStepView<T> : BakeStepView<T> where T : FreezeRusticRecipeStep
{
}
