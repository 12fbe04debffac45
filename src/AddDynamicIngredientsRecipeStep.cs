using System.Security;

/// <summary>
/// Add-ingredients step whose ingredients are chosen by the player from a tray while playing
/// (each choice reaches the step as its "Ingredient" parameter); the recipe file may list none.
/// </summary>
public class AddDynamicIngredientsRecipeStep : AddIngredientsRecipeStep
{
    public AddDynamicIngredientsRecipeStep(SecurityElement child) : base(child)
    {
    }
}
