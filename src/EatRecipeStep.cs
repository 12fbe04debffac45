using System.Security;

/// <summary>
/// Step where the player eats the step's dessert (its "Dessert" component).
/// </summary>
public class EatRecipeStep : RecipeStep
{
    public EatRecipeStep(SecurityElement child) : base(child)
    {
    }
}
