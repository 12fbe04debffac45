using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using UnityEngine;

/// <summary>
/// Step where ingredients are added to the step's bowl. It reads the ingredients to add, with
/// their quantities and units, and keeps what was actually added for the recipe card:
/// <code>
/// &lt;AddIngredients sceneSetupIndex="0" ingredientSection="0"&gt;
///   &lt;Bowl id="MixingBowl"/&gt;
///   &lt;ingredients&gt;
///     &lt;ingredient name="Milk"&gt;&lt;quantity value="1/2" type="CUP"/&gt;&lt;/ingredient&gt;
///   &lt;/ingredients&gt;
/// &lt;/AddIngredients&gt;
/// </code>
/// A quantity without a type takes the unit of the ingredient's data.
/// </summary>
public class AddIngredientsRecipeStep : RecipeStep
{
    #region Constants

    public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";

    protected const string INGREDIENTS_TAG = "ingredients";
    protected const string INGREDIENT_TAG = "ingredient";
    protected const string QUANTITY_TAG = "quantity";
    protected const string QUANTITY_TYPE_ATTRIBUTE = "type";

    /// <summary>
    /// Key of a unit's name ("UNIT_CUP"); "_PLURAL" is added for more than one.
    /// </summary>
    protected const string UNIT_KEY_PREFIX = "UNIT_";
    protected const string UNIT_PLURAL_KEY_SUFFIX = "_PLURAL";

    #endregion

    #region Members

    protected int m_SceneSetupIndex;
    protected Dictionary<string, RecipeIngredient> m_ToAddIngredients = new Dictionary<string, RecipeIngredient>();
    protected Dictionary<string, RecipeIngredient> m_AddedIngredientsForInstruction = new Dictionary<string, RecipeIngredient>();

    #endregion

    public AddIngredientsRecipeStep(SecurityElement child) : base(child)
    {
    }

    #region Properties

    public int SceneSetupIndex
    {
        get { return m_SceneSetupIndex; }
    }

    /// <summary>
    /// The ingredients the step offers, by type.
    /// </summary>
    public Dictionary<string, RecipeIngredient> ToAddIngredientsList
    {
        get { return m_ToAddIngredients; }
    }

    /// <summary>
    /// The ingredients put into the bowl during the step, by type; the recipe card's text comes
    /// from them.
    /// </summary>
    public Dictionary<string, RecipeIngredient> AddedIngredientsForInstruction
    {
        get { return m_AddedIngredientsForInstruction; }
    }

    #endregion

    #region Loading

    protected override void LoadStep(SecurityElement child)
    {
        base.LoadStep(child);

        if (child == null)
        {
            return;
        }

        m_SceneSetupIndex = ReadInt(child, SCENE_SETUP_INDEX_ATTRIBUTE_KEY, 0);

        ArrayList ingredientNodes = child.SearchForChildByTag(INGREDIENTS_TAG).GetElementsByTagName(INGREDIENT_TAG);
        if (ingredientNodes == null)
        {
            return;
        }

        foreach (SecurityElement node in ingredientNodes)
        {
            string ingredientName = node.Attribute(NAME_ATTRIBUTE);
            if (string.IsNullOrEmpty(ingredientName) || !RecipeManager.Instance.Ingredients.ContainsKey(ingredientName))
            {
                Debug.LogWarning("Can't load the ingredient " + ingredientName + ". It isn't defined.");
                continue;
            }

            SecurityElement quantityNode = node.SearchForChildByTag(QUANTITY_TAG);
            string quantity = quantityNode != null ? quantityNode.Attribute(VALUE_ATTRIBUTE) : null;
            string unitName = quantityNode != null ? quantityNode.Attribute(QUANTITY_TYPE_ATTRIBUTE) : null;

            BakingEnums.eIngredientUnit unit = string.IsNullOrEmpty(unitName)
                ? RecipeManager.Instance.Ingredients[ingredientName].Unit
                : (BakingEnums.eIngredientUnit)System.Enum.Parse(typeof(BakingEnums.eIngredientUnit), unitName);

            m_ToAddIngredients[ingredientName] = new RecipeIngredient(ingredientName, string.IsNullOrEmpty(quantity) ? "1" : quantity, unit);
        }
    }

    #endregion

    #region Texts

    /// <summary>
    /// What was added, with quantities and units ("@1/2 @cup @milk, @2 @eggs"), or the step's
    /// ingredientText with "{0}" replaced by it.
    /// </summary>
    public override string GetIngredientText()
    {
        return FormatText(m_IngredientTextKey, GetIngredientText(m_AddedIngredientsForInstruction));
    }

    /// <summary>
    /// The names of what was added ("@milk, @eggs"), or the step's instructionText with "{0}"
    /// replaced by them.
    /// </summary>
    public override string GetInstruction()
    {
        return FormatText(m_InstructionTextKey, GetItemsText(m_AddedIngredientsForInstruction.Keys));
    }

    /// <summary>
    /// The ingredients as "quantity unit name", comma-separated and bold: "@1/2 @cup @milk, @2
    /// @eggs". UNIT quantities have no unit word; an empty list gives an empty text.
    /// </summary>
    public static string GetIngredientText(Dictionary<string, RecipeIngredient> addedItems)
    {
        List<string> entries = new List<string>();
        foreach (KeyValuePair<string, RecipeIngredient> entry in addedItems)
        {
            RecipeIngredient ingredient = entry.Value;
            string text = FormatQuantity(ingredient.Quantity) + " ";
            if (ingredient.QuantityUnit != BakingEnums.eIngredientUnit.UNIT)
            {
                string unitKey = UNIT_KEY_PREFIX + ingredient.QuantityUnit.ToString() + (ingredient.Quantity > 1f ? UNIT_PLURAL_KEY_SUFFIX : string.Empty);
                text += LocalizationManager.Instance.GetLocalizedString(unitKey) + " ";
            }
            text += GetIngredientName(entry.Key);
            entries.Add(text);
        }

        return SetTextToBold(string.Join(", ", entries.ToArray()));
    }

    /// <summary>
    /// A quantity as a cook writes it: 2 gives "2", 0.5 gives "1/2", 1.25 gives "1 1/4"; other
    /// values keep two decimals at most.
    /// </summary>
    protected static string FormatQuantity(float quantity)
    {
        const float TOLERANCE = 0.01f;
        string[] fractionTexts = { "1/4", "1/3", "1/2", "2/3", "3/4" };
        float[] fractionValues = { 0.25f, 1f / 3f, 0.5f, 2f / 3f, 0.75f };

        int whole = (int)System.Math.Floor(quantity + TOLERANCE);
        float rest = quantity - whole;
        if (rest < TOLERANCE)
        {
            return whole.ToString(CultureInfo.InvariantCulture);
        }

        for (int i = 0; i < fractionValues.Length; ++i)
        {
            if (System.Math.Abs(rest - fractionValues[i]) < TOLERANCE)
            {
                return whole > 0 ? whole.ToString(CultureInfo.InvariantCulture) + " " + fractionTexts[i] : fractionTexts[i];
            }
        }

        return quantity.ToString("0.##", CultureInfo.InvariantCulture);
    }

    #endregion
}
