using UnityEngine;

/// <summary>
/// Non-generic form bound to the standard choose-ingredient step.
/// </summary>
public class ChooseIngredientStepView : ChooseIngredientStepView<ChooseIngredientRecipeStep>
{
}

/// <summary>
/// Choose step: the player picks one of the offered ingredients, which goes into the bowl.
/// </summary>
public class ChooseIngredientStepView<T> : RecipeStepView<T> where T : ChooseIngredientRecipeStep
{
}
