/*
 * Defines a recipe step for cutting ingredients, loaded from an XML element. The element supplies
 * the scene setup index, optional minimum and maximum ingredient counts, and the droppable asset
 * path. As ingredients are added, the step records their quantity through AddItem and keeps one
 * RecipeIngredient per type, summing the quantities of the same unit. Both its ingredient text and
 * its instruction are the localized ingredient names joined with commas and set in bold.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class IngredientCuttingRecipeStep : RecipeStep
{
    public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";
    protected const string ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS = "maxNumberOfIngredientToAdd";
    protected const string ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS = "minNumberOfIngredientToAdd";


    protected const string DROPPABLE_PATH = "droppablePath";

    protected int m_SceneSetupIndex;

    protected Dictionary<string, RecipeIngredient> m_AddedIngredients = new Dictionary<string, RecipeIngredient>();

    /// <summary>
    /// -1 means unset. The step view treats a maximum of -1 as no limit, and a minimum of -1 lets
    /// any non-zero count pass.
    /// </summary>
    protected int m_MaxNumberOfIngredientToAdd = -1;
    protected int m_MinNumberOfIngredientToAdd = -1;

    /// <summary>
    /// Kept unless the element has a droppablePath attribute.
    /// </summary>
    protected string m_DroppablePath = "IngredientObject/Droppable";

    public IngredientCuttingRecipeStep(SecurityElement child) : base(child)
	{
	}
    
    public Dictionary<string, RecipeIngredient> AddedIngredients
    {
        get
        {
            return m_AddedIngredients;
        }
    }

    public int SceneSetupIndex
    {
        get
        {
            return m_SceneSetupIndex;
        }
    }

    public int MaxNbIngredientsToAdd
    {
    	get
    	{
    		return m_MaxNumberOfIngredientToAdd;
    	}
    }

    public int MinNbIngredientsToAdd
    {
        get
        {
            return m_MinNumberOfIngredientToAdd;
        }
    }

    public string DroppablePath
    {
        get {
            return m_DroppablePath;
        }
    }

    public virtual void AddIngredientsForStep(string type, float quantity, BakingEnums.eIngredientUnit unit)
    {
        // AddItem feeds the step's item quantities, which the step view counts, even when the unit
        // check below fails.
        AddItem(type, quantity);

        if(!m_AddedIngredients.ContainsKey(type))
        {
            RecipeIngredient recipeIngredient = new RecipeIngredient(type, quantity, unit);
            m_AddedIngredients.Add(type, recipeIngredient);
        }
        else
        {
            // Adding 1 UNIT of a type twice gives Quantity 2; a different unit logs an error and
            // keeps the old quantity.
            if(m_AddedIngredients[type].QuantityUnit == unit)
            {
                m_AddedIngredients[type].Quantity += quantity;
            }
            else
            {
                Debug.LogError("Trying to add a different unit to an already added ingredient");
            }
        }
    }

    protected override void LoadStep(SecurityElement child)
    {
        base.LoadStep(child);

        if (child.Attributes != null)
        {
            if (child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY))
            {
                string sceneSetupIndexAttribute = child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY);
                // A value that is not an integer leaves the index at 0, since TryParse sets its
                // output to 0 on failure.
                int.TryParse(sceneSetupIndexAttribute, out m_SceneSetupIndex);
            }
        }

        if (child.Attributes != null && child.Attributes.ContainsKey(ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS))
        {
            // int.Parse throws on a non-numeric value, unlike the index above.
            m_MaxNumberOfIngredientToAdd = int.Parse(child.Attribute(ATTRIBUTE_MAX_NB_TO_ADD_INGREDIENTS));
        }

        if (child.Attributes != null && child.Attributes.ContainsKey(ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS))
        {
            m_MinNumberOfIngredientToAdd = int.Parse(child.Attribute(ATTRIBUTE_MIN_NB_TO_ADD_INGREDIENTS));
        }

        if(child.Attributes != null && child.Attributes.ContainsKey(DROPPABLE_PATH))
        {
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
        
        foreach (KeyValuePair<string, RecipeIngredient> entry in addedItems)
        {            
            ingredientText += LocalizationManager.Instance.GetLocalizedString("INGREDIENT_" + BakingEnums.AssetNameToEnum(entry.Key));
            i ++;
            // i is counted before the check, so a comma follows every name but the last: three
            // types give "A, B, C".
            if(i < addedItems.Count)
            {
                ingredientText += ", ";
            }
        }
        
        // An empty dictionary yields the bold form of an empty string.
        return RecipeStep.SetTextToBold(ingredientText);
    }

    
    public override string GetInstruction()
    {
        string ingredientText = string.Empty;
        int i = 0;
        
        foreach (KeyValuePair<string, RecipeIngredient> entry in m_AddedIngredients)
        {            
            ingredientText += LocalizationManager.Instance.GetLocalizedString("INGREDIENT_" + BakingEnums.AssetNameToEnum(entry.Key));
            // Here i is counted after the check, so the result matches GetIngredientText.
            if(i < m_AddedIngredients.Count - 1)
            {
                ingredientText += ", ";
            }
            i ++;
        }

        return RecipeStep.SetTextToBold(ingredientText);
    }
}
