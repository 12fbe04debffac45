using System.Security;

/// <summary>
/// Final recipe card of the fruit pops, whose texts merge the fruits cut and the liquids added.
/// </summary>
public class CustomFinalRecipeStep : FinalRecipeStep
{
    public CustomFinalRecipeStep(SecurityElement child) : base(child)
    {
    }
}
