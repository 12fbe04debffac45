using System.Collections.Generic;
using System.Globalization;
using System.Security;

/// <summary>
/// One step of a recipe, read from its element of the recipe file. RecipeStepBuilder creates the
/// step class named by the element's tag through its (SecurityElement) constructor.
///
/// What every step reads (subclasses read their own attributes on top):
/// - attributes: ingredientSection / instructionSection (the "{n}" of the recipe card's
///   ingredient and instruction texts this step fills, -1 when absent), ingredientText /
///   instructionText (localization keys of the step's own texts, "{0}" standing for the items
///   added during the step), canShowMoreApps, showPausePanel, skipOnPrevious;
/// - children with an "id" attribute: the step's components by tag, e.g. &lt;Bowl id="MixingBowl"/&gt;;
/// - &lt;Appliance name="..."/&gt;: the appliances offered, in order;
/// - &lt;Parameter name="..." value="..."/&gt;: step parameters.
/// </summary>
public class RecipeStep
{
    #region Constants

    public const string BOWL_TAG = "Bowl";
    public const string DESSERT_TAG = "Dessert";

    protected const string ID_ATTRIBUTE = "id";
    protected const string NAME_ATTRIBUTE = "name";
    protected const string VALUE_ATTRIBUTE = "value";
    protected const string APPLIANCE_TAG = "Appliance";
    protected const string PARAMETER_TAG = "Parameter";
    protected const string INGREDIENT_SECTION_ATTRIBUTE = "ingredientSection";
    protected const string INSTRUCTION_SECTION_ATTRIBUTE = "instructionSection";
    protected const string INGREDIENT_TEXT_ATTRIBUTE = "ingredientText";
    protected const string INSTRUCTION_TEXT_ATTRIBUTE = "instructionText";
    protected const string CAN_SHOW_MORE_APPS_ATTRIBUTE = "canShowMoreApps";
    protected const string SHOW_PAUSE_PANEL_ATTRIBUTE = "showPausePanel";
    protected const string SKIP_ON_PREVIOUS_ATTRIBUTE = "skipOnPrevious";

    /// <summary>
    /// Prefix of an ingredient's or item's name key: "Strawberry" is named by "INGREDIENT_STRAWBERRY".
    /// </summary>
    protected const string INGREDIENT_KEY_PREFIX = "INGREDIENT_";
    protected const char BOLD_MARKER = '@';

    #endregion

    #region Members

    /// <summary>
    /// Items added during the step (tray choices, colours, anchored items), with their amounts.
    /// </summary>
    protected Dictionary<string, float> m_AddedItems = new Dictionary<string, float>();
    protected Dictionary<string, string> m_Components = new Dictionary<string, string>();
    protected List<string> m_Appliances = new List<string>();
    protected Dictionary<string, object> m_StepParameters = new Dictionary<string, object>();
    protected int m_IngredientSectionIndex = -1;
    protected int m_InstructionSectionIndex = -1;
    protected string m_IngredientTextKey = string.Empty;
    protected string m_InstructionTextKey = string.Empty;
    protected bool m_CanShowMoreApps = true;
    protected bool m_ShowPausePanel = true;
    protected bool m_SkipStepOnPrevious = false;

    #endregion

    #region Constructor

    public RecipeStep(SecurityElement child)
    {
        LoadStep(child);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Parameters of the step: those of the recipe file (as text), and those other steps hand
    /// over while playing (e.g. "Ingredient", a RecipeIngredient). Never null.
    /// </summary>
    public Dictionary<string, object> StepParameters
    {
        get { return m_StepParameters; }
    }

    public Dictionary<string, float> AddedItems
    {
        get { return m_AddedItems; }
    }

    /// <summary>
    /// Names of the appliances (tools) the step offers; empty when it offers none.
    /// </summary>
    public List<string> Appliances
    {
        get { return m_Appliances; }
    }

    /// <summary>
    /// The "{n}" of the recipe card's ingredient text this step fills; -1 for none.
    /// </summary>
    public int IngredientSectionIndex
    {
        get { return m_IngredientSectionIndex; }
    }

    /// <summary>
    /// The "{n}" of the recipe card's instruction text this step fills; -1 for none.
    /// </summary>
    public int InstructionSectionIndex
    {
        get { return m_InstructionSectionIndex; }
    }

    public virtual bool CanShowMoreApps
    {
        get { return m_CanShowMoreApps; }
    }

    #endregion

    #region Loading

    protected virtual void LoadStep(SecurityElement child)
    {
        if (child == null)
        {
            return;
        }

        if (child.Attributes != null)
        {
            m_IngredientSectionIndex = ReadInt(child, INGREDIENT_SECTION_ATTRIBUTE, m_IngredientSectionIndex);
            m_InstructionSectionIndex = ReadInt(child, INSTRUCTION_SECTION_ATTRIBUTE, m_InstructionSectionIndex);
            m_IngredientTextKey = ReadString(child, INGREDIENT_TEXT_ATTRIBUTE, m_IngredientTextKey);
            m_InstructionTextKey = ReadString(child, INSTRUCTION_TEXT_ATTRIBUTE, m_InstructionTextKey);
            m_CanShowMoreApps = ReadBool(child, CAN_SHOW_MORE_APPS_ATTRIBUTE, m_CanShowMoreApps);
            m_ShowPausePanel = ReadBool(child, SHOW_PAUSE_PANEL_ATTRIBUTE, m_ShowPausePanel);
            m_SkipStepOnPrevious = ReadBool(child, SKIP_ON_PREVIOUS_ATTRIBUTE, m_SkipStepOnPrevious);
        }

        if (child.Children == null)
        {
            return;
        }

        foreach (SecurityElement element in child.Children)
        {
            if (element.Tag == APPLIANCE_TAG)
            {
                string applianceName = element.Attribute(NAME_ATTRIBUTE);
                if (!string.IsNullOrEmpty(applianceName))
                {
                    m_Appliances.Add(applianceName);
                }
            }
            else if (element.Tag == PARAMETER_TAG)
            {
                string parameterName = element.Attribute(NAME_ATTRIBUTE);
                if (!string.IsNullOrEmpty(parameterName))
                {
                    m_StepParameters[parameterName] = element.Attribute(VALUE_ATTRIBUTE);
                }
            }
            else
            {
                // The first component of a tag wins.
                string id = element.Attribute(ID_ATTRIBUTE);
                if (!string.IsNullOrEmpty(id) && !m_Components.ContainsKey(element.Tag))
                {
                    m_Components.Add(element.Tag, id);
                }
            }
        }
    }

    #endregion

    #region Components

    /// <summary>
    /// The ID of the step's component with that tag (&lt;BakingObject id="CakePop"/&gt; gives
    /// "CakePop" for "BakingObject"), or null when the step has none.
    /// </summary>
    public string RetrieveComponentIDByTag(string tag)
    {
        string id;
        if (tag != null && m_Components.TryGetValue(tag, out id))
        {
            return id;
        }
        return null;
    }

    /// <summary>
    /// The ID of the step's bowl (its "Bowl" component), or the given default when it has none.
    /// </summary>
    public string RecipeStepBowl(string defaultBowl = "")
    {
        string id = RetrieveComponentIDByTag(BOWL_TAG);
        return string.IsNullOrEmpty(id) ? defaultBowl : id;
    }

    /// <summary>
    /// The ID of the step's dessert (its "Dessert" component), or the given default when it has
    /// none.
    /// </summary>
    public string RecipeStepDessert(string defaultDessert = "")
    {
        string id = RetrieveComponentIDByTag(DESSERT_TAG);
        return string.IsNullOrEmpty(id) ? defaultDessert : id;
    }

    #endregion

    #region Added Items

    /// <summary>
    /// Adds an amount of an item to the step; amounts of the same item add up. A null ID is
    /// ignored.
    /// </summary>
    public void AddItem(string itemId, float quantity)
    {
        if (itemId == null)
        {
            return;
        }

        if (m_AddedItems.ContainsKey(itemId))
        {
            m_AddedItems[itemId] += quantity;
        }
        else
        {
            m_AddedItems.Add(itemId, quantity);
        }
    }

    /// <summary>
    /// Takes an amount of an item back; the item is dropped once nothing of it is left. An ID the
    /// step doesn't hold (or null, an empty anchor) is ignored.
    /// </summary>
    public void RemoveItem(string itemId, float quantity)
    {
        if (itemId == null || !m_AddedItems.ContainsKey(itemId))
        {
            return;
        }

        m_AddedItems[itemId] -= quantity;
        if (m_AddedItems[itemId] <= 0f)
        {
            m_AddedItems.Remove(itemId);
        }
    }

    #endregion

    #region Texts

    /// <summary>
    /// The step's part of the recipe card's ingredient text: its ingredientText (localized, "{0}"
    /// replaced by the added items), or the added items alone, e.g. "@pink @sticks".
    /// </summary>
    public virtual string GetIngredientText()
    {
        return FormatText(m_IngredientTextKey, GetItemsText(m_AddedItems.Keys));
    }

    /// <summary>
    /// The step's part of the recipe card's instructions, built as GetIngredientText from
    /// instructionText.
    /// </summary>
    public virtual string GetInstruction()
    {
        return FormatText(m_InstructionTextKey, GetItemsText(m_AddedItems.Keys));
    }

    public virtual bool ShowPausePanel()
    {
        return m_ShowPausePanel;
    }

    /// <summary>
    /// True when going back through the steps must pass over this one.
    /// </summary>
    public virtual bool ShouldSkipStepOnPrevious()
    {
        return m_SkipStepOnPrevious;
    }

    /// <summary>
    /// Marks every word as bold for the recipe card's text areas ('@' before each word): "pink
    /// sticks" gives "@pink @sticks".
    /// </summary>
    public static string SetTextToBold(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        string[] words = text.Split(' ');
        for (int i = 0; i < words.Length; ++i)
        {
            if (words[i].Length > 0)
            {
                words[i] = BOLD_MARKER + words[i];
            }
        }
        return string.Join(" ", words);
    }

    /// <summary>
    /// The localized text of the key with "{0}" replaced by the value; the value alone when there
    /// is no key.
    /// </summary>
    protected static string FormatText(string key, string value)
    {
        if (string.IsNullOrEmpty(key))
        {
            return value;
        }
        return LocalizationManager.Instance.GetLocalizedString(key).Replace("{0}", value);
    }

    /// <summary>
    /// The localized names of the items ("INGREDIENT_" + enum name), comma-separated and bold.
    /// </summary>
    protected static string GetItemsText(IEnumerable<string> itemIds)
    {
        List<string> names = new List<string>();
        foreach (string itemId in itemIds)
        {
            names.Add(GetIngredientName(itemId));
        }
        return SetTextToBold(string.Join(", ", names.ToArray()));
    }

    /// <summary>
    /// The localized name of an ingredient or item: "WhiteChocolate" is named by
    /// "INGREDIENT_WHITE_CHOCOLATE".
    /// </summary>
    protected static string GetIngredientName(string itemId)
    {
        return LocalizationManager.Instance.GetLocalizedString(INGREDIENT_KEY_PREFIX + BakingEnums.AssetNameToEnum(itemId));
    }

    #endregion

    #region Attribute Helpers

    protected static string ReadString(SecurityElement element, string name, string defaultValue)
    {
        string value = element.Attribute(name);
        return value != null ? value : defaultValue;
    }

    protected static int ReadInt(SecurityElement element, string name, int defaultValue)
    {
        int value;
        string text = element.Attribute(name);
        return (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) ? value : defaultValue;
    }

    protected static bool ReadBool(SecurityElement element, string name, bool defaultValue)
    {
        bool value;
        string text = element.Attribute(name);
        return (text != null && bool.TryParse(text, out value)) ? value : defaultValue;
    }

    #endregion
}
