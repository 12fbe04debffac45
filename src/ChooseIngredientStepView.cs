using UnityEngine;

/// <summary>
/// Non-generic form bound to the standard choose-ingredient step.
/// </summary>
public class ChooseIngredientStepView : ChooseIngredientStepView<ChooseIngredientRecipeStep>
{
}
