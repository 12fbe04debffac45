using UnityEngine;

/// <summary>
/// Concrete cutting view bound to IngredientCuttingRecipeStep.
/// </summary>
public class IngredientCuttingStepView : IngredientCuttingStepView<IngredientCuttingRecipeStep>
{
    
}

/// <summary>
/// Cutting step: fruits picked from the tray are sliced on the board and dropped into the bowl.
/// </summary>
public class IngredientCuttingStepView<T> : RecipeStepView<T> where T : IngredientCuttingRecipeStep
{
}
