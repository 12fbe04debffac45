/*
 * A drink step that passes its element to EatRecipeStep and adds no settings.
 */
using UnityEngine;
using System.Security;

public class DrinkRecipeStep : EatRecipeStep
{
	public DrinkRecipeStep(SecurityElement child) : base(child)
	{
	}
}
