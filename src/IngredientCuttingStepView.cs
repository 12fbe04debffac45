using UnityEngine;

/// <summary>
/// Concrete cutting view bound to IngredientCuttingRecipeStep.
/// </summary>
public class IngredientCuttingStepView : IngredientCuttingStepView<IngredientCuttingRecipeStep>
{
    
}
