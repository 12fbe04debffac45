/*
 * Holds the data for a fruit-pop cutting step. LoadStep reads the scene setup index, the minimum
 * and maximum fruit counts and the droppable asset path from the step's element. The view then
 * reports each dropped fruit through AddIngredientsForStep. The resulting m_AddedIngredients map
 * drives both the ingredient list and the instruction text, which render the same comma-separated,
 * bold list of localized names.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class FruitPopIngredientCuttingRecipeStep : RecipeStep
{
	public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";

	protected const string ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS = "maxNumberOfIngredientToAdd";
	protected const string ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS = "minNumberOfIngredientToAdd";
	protected const string DROPPABLE_PATH = "droppablePath";

	protected int						m_SceneSetupIndex;
	protected Dictionary<string, RecipeIngredient> m_AddedIngredients = new Dictionary<string, RecipeIngredient>();
	/// <summary>
	/// -1 means no limit; the view's MaxIngredientReached treats a maximum of -1 as never reached.
	/// </summary>
	protected int						m_MaxNumberOfIngredientToAdd = -1;
	protected int						m_MinNumberOfIngredientToAdd = -1;

	protected string					m_DroppablePath = "IngredientObject/Droppable";


	public Dictionary<string, RecipeIngredient>	AddedIngredients	{ get{ return m_AddedIngredients; } }
	public int			SceneSetupIndex										{ get{ return m_SceneSetupIndex; } }
	public int			MaxNbIngredientsToAdd								{ get{ return m_MaxNumberOfIngredientToAdd; } }
	public int			MinNbIngredientsToAdd								{ get{ return m_MinNumberOfIngredientToAdd; } }

	public string		DroppablePath										{ get{ return m_DroppablePath; } }


	public FruitPopIngredientCuttingRecipeStep(SecurityElement child) : base(child)
	{}
	
	public virtual void AddIngredientsForStep(string type, float quantity, BakingEnums.eIngredientUnit unit)
	{
		AddItem(type, quantity);
		
		// Quantities merge only when units match. A second unit for the same name is logged and
		// its quantity dropped, so 1 UNIT followed by 2 of another unit stays at 1.
		if (m_AddedIngredients.ContainsKey(type) == false)
		{
			RecipeIngredient newIngredient = new RecipeIngredient(type, quantity, unit);
			m_AddedIngredients.Add(type, newIngredient);
		}
		else if (m_AddedIngredients[type].QuantityUnit == unit)
		{
			m_AddedIngredients[type].Quantity += quantity;
		}
		else
		{
			Debug.LogError("Trying to add a different unit to an already added ingredient");
		}
	}
	
	protected override void LoadStep(SecurityElement child)
	{
		base.LoadStep(child);
		
		// Scene setup of the cutting step
		if (child.Attributes != null && child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY))
		{
			// TryParse leaves 0 when the text is not a number, which selects the first scene
			// setup.
			int.TryParse(child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY), out m_SceneSetupIndex);
		}
		
		// Cutting Configuration
		if (child.Attributes.ContainsKey(ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS))
		{
			// int.Parse throws on text that is not a number, unlike the TryParse used for the
			// scene index.
			m_MaxNumberOfIngredientToAdd = int.Parse(child.Attribute(ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS));
		}
		if (child.Attributes.ContainsKey(ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS))
		{
			m_MinNumberOfIngredientToAdd = int.Parse(child.Attribute(ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS));
		}
		
		// Droppable path
		if (child.Attributes.ContainsKey(DROPPABLE_PATH))
		{
			// Overrides the default path that the view's LoadDroppable uses.
			m_DroppablePath = child.Attribute(DROPPABLE_PATH);
		}
	}

	public override string GetIngredientText()
	{
		return GetIngredientText(m_AddedIngredients);
	}
	
	public static string GetIngredientText(Dictionary<string, RecipeIngredient> addedItems)
	{
		string ingredientText = string.Empty;
		int i = 0;
		foreach (KeyValuePair<string, RecipeIngredient> ingredient in addedItems)
		{
			// Adding the name
			ingredientText += LocalizationManager.Instance.GetLocalizedString("INGREDIENT_" + BakingEnums.AssetNameToEnum(ingredient.Key));
			
			i++;
			// The separator goes only between names: with 3 entries, i is 1 and 2 below Count for
			// the first two, giving "A, B, C".
			if (i < addedItems.Count)
				ingredientText += ", ";
		}
		
		// Only names are listed; quantities are not shown.
		return RecipeStep.SetTextToBold(ingredientText);
	}
	
	public override string GetInstruction()
	{
		string instructionsString = string.Empty;
		
		int i = 0;
		foreach (KeyValuePair<string, RecipeIngredient> ingredient in m_AddedIngredients)
		{
			//Adding the name
			instructionsString += LocalizationManager.Instance.GetLocalizedString("INGREDIENT_" + BakingEnums.AssetNameToEnum(ingredient.Key));
			// The counter is checked before it is incremented, so as in GetIngredientText the last
			// name gets no comma.
			if (i < m_AddedIngredients.Count - 1) //Only do this check if there are more than 1 item
				instructionsString += ", ";

			i++;
		}
		
		return RecipeStep.SetTextToBold(instructionsString);
	}
}
