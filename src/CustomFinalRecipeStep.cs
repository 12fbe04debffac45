using System.Security;

/// <summary>
/// Final recipe card of every recipe; the fruit pops' texts merge the fruits cut and the liquids added.
/// </summary>
public class CustomFinalRecipeStep : FinalRecipeStep
{
    public CustomFinalRecipeStep(SecurityElement child) : base(child)
    {
    }
}
