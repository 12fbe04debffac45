/*
 * Revealing recipe step for greasing, loaded from its XML element.
 */
using System.Security;
using UnityEngine;

public class GreaseRecipeStep : RevealingRecipeStep
{
	public GreaseRecipeStep(SecurityElement child) : base(child)
	{
	}
}
