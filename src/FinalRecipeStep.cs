/*
 * Marks the last step of a recipe, which never offers more apps and never shows the pause panel.
 */
using System.Security;

/// <summary>
/// Final recipe step.
/// </summary>
public class FinalRecipeStep : RecipeStep
{
	public override bool CanShowMoreApps
	{
		get
		{
			return false;
		}
	}

	public FinalRecipeStep(SecurityElement child) : base(child)
	{
	}

	public override bool ShowPausePanel()
	{
		return false;
	}
}
