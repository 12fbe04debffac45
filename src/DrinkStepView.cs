using UnityEngine;

/// <summary>
/// Binds the drink view to drink recipe steps without further behavior.
/// </summary>
public class DrinkStepView : DrinkStepView<DrinkRecipeStep>
{
}
