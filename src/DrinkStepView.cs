using UnityEngine;

/// <summary>
/// Binds the drink view to drink recipe steps without further behavior.
/// </summary>
public class DrinkStepView : DrinkStepView<DrinkRecipeStep>
{
}

/// <summary>
/// Drink step: the player drinks the step's dessert until it is empty.
/// </summary>
public class DrinkStepView<T> : RecipeStepView<T> where T : DrinkRecipeStep
{
}
