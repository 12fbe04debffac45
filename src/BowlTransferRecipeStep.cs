/*
 * Holds a step that moves content from one bowl to another. It is read from a SecurityElement
 * node: which scene setup to use, what share of the source bowl to move, optional fill ratios for
 * both bowls, and the two bowl IDs. Ingredient tallies live in three name-to-quantity dictionaries
 * that AddIngredient sums into.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class BowlTransferRecipeStep : RecipeStep
{
	public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";
	public const string TRANSFER_PERCENTAGE_ATTRIBUTE_KEY = "transferPercentage";
	public const string BOWL_TO_BEFORE_FILL_KEY = "bowlToBeforeFill";
	public const string BOWL_FROM_BEFORE_FILL_KEY = "bowlFromBeforeFill";
	public const string BOWL_TO_AFTER_FILL_KEY = "bowlToAfterFill";

	#region Attributes

	/// <summary>
	/// Is 0 when the attribute is absent or not an integer, because int.TryParse writes 0 on
	/// failure. The view uses it as an index into its scene setups.
	/// </summary>
	protected int m_SceneSetupIndex;
	protected string m_BowlFrom = string.Empty;
	protected string m_BowlTo = string.Empty;
	/// <summary>
	/// The getters below hand this out by reference, so a caller that edits it changes the step's
	/// own tally.
	/// </summary>
	protected Dictionary<string, float> m_AddedIngredientsToBowl = new Dictionary<string, float>();
	protected Dictionary<string, float> m_RemovedIngredientsFromBowl = new Dictionary<string, float>();
	protected Dictionary<string, float> m_AddedFoodColoringToBowl = new Dictionary<string, float>();
	/// <summary>
	/// Parsed with the invariant culture, so "0.5" means half in every locale; it stays 1 when the
	/// attribute is absent.
	/// </summary>
	protected float m_TransferPercentage = 1.0f;
	/// <summary>
	/// -1 marks a fill ratio the step data did not give, and the view then leaves the bowl's
	/// current ratio in place.
	/// </summary>
	protected float m_BowlTo_BeforeFill = -1.0f;
	protected float m_BowlFrom_BeforeFill = -1.0f;
	protected float m_BowlTo_AfterFill = -1.0f;

	#endregion

	public BowlTransferRecipeStep(SecurityElement child)
		: base(child)
	{
	}

	#region Getters / Setters

	public int SceneSetupIndex 				{ get { return m_SceneSetupIndex; } }
	public float TransferPercentage 		{ get { return m_TransferPercentage; } }
	public float BowlTo_BeforeFill 			{ get { return m_BowlTo_BeforeFill; } }
	public float BowlFrom_BeforeFill 		{ get { return m_BowlFrom_BeforeFill; } }
	public float BowlTo_AfterFill 			{ get { return m_BowlTo_AfterFill; } }
	public string BowlFrom { get {return m_BowlFrom;} private set{} }
	public string BowlTo   { get {return m_BowlTo;} private set{} }
	public Dictionary<string, float> AddedIngredientsToBowl { get {return m_AddedIngredientsToBowl;} }
	public Dictionary<string, float> RemovedIngredientsFromBowl { get {return m_RemovedIngredientsFromBowl;} }
	public Dictionary<string, float> AddedFoodColoringToBowl { get {return m_AddedFoodColoringToBowl;} }

	#endregion

	/// <summary>
	/// Sums into whichever dictionary is passed: adding 2 and then 1.5 of one type leaves 3.5, and
	/// a negative quantity lowers the total.
	/// </summary>
	public virtual void AddIngredient(Dictionary<string, float> ingredients, string type, float quantity)
	{
		// add a new ingredient when none of this ingredient was added yet
		if( !ingredients.ContainsKey(type) ){
			ingredients.Add(type, quantity);
		}
		// or add more of the existing ingredient
		else{
			ingredients[type] += quantity;
		}
	}

	/// <summary>
	/// Common step data is parsed first, then each optional attribute. Malformed text in a float
	/// attribute makes float.Parse throw, while a bad scene index quietly falls back to 0.
	/// </summary>
	protected override void LoadStep(SecurityElement child)
	{
		// first parse the RecipeStep common variables
		base.LoadStep(child);

		// then parse all variables specific to Transfer step
		if(child.Attributes != null){
			if(child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY)){
				string valueAttribute = child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY);
				int.TryParse(valueAttribute, out m_SceneSetupIndex);
			}
			
			if(child.Attributes.ContainsKey(TRANSFER_PERCENTAGE_ATTRIBUTE_KEY)){
				string valueAttribute = child.Attribute(TRANSFER_PERCENTAGE_ATTRIBUTE_KEY);
				m_TransferPercentage = float.Parse(valueAttribute, CultureInfo.InvariantCulture);
			}

			if(child.Attributes.ContainsKey(BOWL_TO_BEFORE_FILL_KEY)){
				m_BowlTo_BeforeFill = float.Parse(child.Attribute(BOWL_TO_BEFORE_FILL_KEY), CultureInfo.InvariantCulture);
			}

			if(child.Attributes.ContainsKey(BOWL_FROM_BEFORE_FILL_KEY)){
				m_BowlFrom_BeforeFill = float.Parse(child.Attribute(BOWL_FROM_BEFORE_FILL_KEY), CultureInfo.InvariantCulture);
			}

			if(child.Attributes.ContainsKey(BOWL_TO_AFTER_FILL_KEY)){
				m_BowlTo_AfterFill = float.Parse(child.Attribute(BOWL_TO_AFTER_FILL_KEY), CultureInfo.InvariantCulture);
			}
		}

		// The bowl IDs are looked up by tag even when the node has no attributes.
		m_BowlFrom = RetrieveComponentIDByTag("BowlFrom");
		m_BowlTo = RetrieveComponentIDByTag("BowlTo");
	}
}
