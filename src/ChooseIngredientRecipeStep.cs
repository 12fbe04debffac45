using System;
using System.Security;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Step that lists the ingredients the player must pick, each with its own amount and unit.
/// </summary>
public class ChooseIngredientRecipeStep : RecipeStep
{
	public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";

	// the scene setup index is the file name's number (0 -> ChooseIngredient0_SceneSetup, 1 -> ChooseIngredient1_SceneSetup, ...)
	protected int m_SceneSetupIndex;

	//We might want to choose more than one ingredient and hence use a list instead of a single name
	// The in-recipe ingredient objects are separated from the Recipe's ingredients list,
	// because one ingredient might be used multiple servings in the recipe and this would be useless
	// to adjust the Recipe's ingredient quantity.
	// This way, ingredients in this list can be modified without worrying out the Recipe's list.
	protected Dictionary<string, RecipeIngredient> m_ToChooseIngredients = new Dictionary<string,RecipeIngredient>();

	#region Getters / Setters

	public Dictionary<string, RecipeIngredient> ToChooseIngredientsList {get{return m_ToChooseIngredients;}}
	public int SceneSetupIndex 			{ get { return m_SceneSetupIndex; } }

	#endregion

	public ChooseIngredientRecipeStep(SecurityElement child) : base(child)
	{
		
	}

	protected override void LoadStep(SecurityElement child)
	{
		// first parse the RecipeStep common variables
		base.LoadStep(child);

		// then parse all variables specific to ChooseIngredient step
		// scene setup index
		if(child.Attributes != null && child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY)){
			string valueAttribute = child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY);
			// A malformed index leaves it at 0, the first scene setup.
			int.TryParse(valueAttribute, out m_SceneSetupIndex);
		}
		
		// ingredients to choose
		SecurityElement ingredientsNodes = child.SearchForChildByTag("ingredients");
		ArrayList ingredientNodeList = ingredientsNodes.GetElementsByTagName("ingredient");
		if( ingredientNodeList != null ) {
			foreach( SecurityElement ingredientNode in ingredientNodeList ) {
				// ingredient's name
				string ingredientName = ingredientNode.Attribute("name");

				// ingredients' quantity
				SecurityElement quantityNode = ingredientNode.SearchForChildByTag("quantity");
				string valueAttribute = quantityNode.Attribute("value");

				// ingredients' unit
				string unitAttribute = quantityNode.Attribute("type");

				// Ingredients unknown to the recipe manager are skipped with a warning instead of
				// failing the load.
				if( !RecipeManager.Instance.Ingredients.ContainsKey(ingredientName) ) {
					Debug.LogWarning("Can't load the ingredient " + ingredientName + ". It isn't defined.");
					continue;
				}

				// The unit text must match an enum name exactly, or Enum.Parse throws and loading
				// stops.
				BakingEnums.eIngredientUnit unit = (BakingEnums.eIngredientUnit)System.Enum.Parse(typeof(BakingEnums.eIngredientUnit), unitAttribute);

				// create and initialize an ingredient object for the in-recipe instance (replaces the recipe's ingredients count)
				RecipeIngredient ingredientInRecipe = new RecipeIngredient(ingredientName, valueAttribute, unit);
				
				// only add the ingredient, no contribution to the bowl
				ToChooseIngredientsList.Add(ingredientName, ingredientInRecipe);
			}
		} else {
			Debug.LogError(" No ingredients in this recipe ");
		}
	}
}
