using System.Security;

/// <summary>
/// Chosen-ingredients step of the smoothie: the chosen ingredients are layered in the blender.
/// </summary>
public class SmoothieDynamicIngredientsRecipeStep : AddDynamicIngredientsRecipeStep
{
    public SmoothieDynamicIngredientsRecipeStep(SecurityElement child) : base(child)
    {
    }
}
