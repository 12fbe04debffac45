using System.Security;
using UnityEngine;

/// <summary>
/// Structure of the recipe step DOM tree:
/// Step
///     -BakingObject
///     -Dessert
///     -Icon
/// </summary>
public class BakeRecipeStep : RecipeStep {
	
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="child">Dom,Xml tree.</param>
	public BakeRecipeStep(SecurityElement child) : base(child) {
		
	}
	
	/// <summary>
	/// This currently do nothing. Use of override.
	/// </summary>
	protected override void LoadStep(SecurityElement child) {
		// The base class reads the step's children, such as BakingObject, Dessert and Icon, from
		// the XML element.
		base.LoadStep(child);
	}
}
