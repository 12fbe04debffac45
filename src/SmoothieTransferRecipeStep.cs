using System.Security;

/// <summary>
/// Transfer of the smoothie from the blender ("BowlFrom") to the glass ("BowlTo").
/// </summary>
public class SmoothieTransferRecipeStep : BowlTransferRecipeStep
{
    public SmoothieTransferRecipeStep(SecurityElement child) : base(child)
    {
    }
}
