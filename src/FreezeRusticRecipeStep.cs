/*
 * Bake step type built from its XML element by BakeRecipeStep.
 */
using System.Security;

public class FreezeRusticRecipeStep : BakeRecipeStep
{
	public FreezeRusticRecipeStep(SecurityElement child) 
		:base(child)
	{
		
	}
}
