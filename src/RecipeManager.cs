using System.Collections.Generic;
using System.Globalization;
using System.Security;
using UnityEngine;

/// <summary>
/// Singleton holding the recipe being played: its steps and the current one, the bowls,
/// desserts and items it created or that steps registered, the ingredient totals, the photos
/// taken and the special order completed. It also holds the game's ingredient data.
///
/// A recipe is the data file Resources/Recipes/&lt;RecipeName&gt;:
/// <code>
/// &lt;Recipe ingredientKey="CAKE_POPS_INGREDIENTS" instructionKey="CAKE_POPS_INSTRUCTIONS"&gt;
///   &lt;Bowl id="MixingBowl"/&gt;                  (Prefabs/GameScene/Bowl/MixingBowl)
///   &lt;Dessert id="CakePop"/&gt;                   (Prefabs/GameScene/Dessert/CakePop)
///   &lt;Item id="Stand" prefab="CakePopStand"/&gt;  (Prefabs/GameScene/RecipeItem/CakePopStand)
///   &lt;Mixing sceneSetupIndex="0"&gt;&lt;Bowl id="MixingBowl"/&gt;&lt;/Mixing&gt;
///   ...
/// &lt;/Recipe&gt;
/// </code>
/// Bowl, Dessert and Item declare the recipe's objects ("prefab" defaults to the id, "path" to
/// the folder above; a Bowl's "content" names an ingredient it starts with, one unit of it); every
/// other element is a step, its tag naming its class without "RecipeStep".
/// </summary>
public class RecipeManager : MonoBehaviour
{
    #region Consts
    /// <summary>
    /// Flow action sent once a recipe is loaded, so the view of its first step opens.
    /// </summary>
    public const string FLOW_ACTION_START_RECIPE = "START_RECIPE";

    private const string RECIPES_PATH = "Recipes/";
    private const string INGREDIENTS_PATH = "Data/Ingredients";

    private const string BOWL_TAG = "Bowl";
    private const string DESSERT_TAG = "Dessert";
    private const string ITEM_TAG = "Item";
    private const string BOWL_FOLDER = "Bowl";
    private const string DESSERT_FOLDER = "Dessert";
    private const string ITEM_FOLDER = "RecipeItem";

    private const string ID_ATTRIBUTE = "id";
    private const string PREFAB_ATTRIBUTE = "prefab";
    private const string PATH_ATTRIBUTE = "path";
    private const string INGREDIENT_KEY_ATTRIBUTE = "ingredientKey";
    private const string INSTRUCTION_KEY_ATTRIBUTE = "instructionKey";
    private const string NAME_ATTRIBUTE = "name";
    private const string TINT_ATTRIBUTE = "tint";
    private const string UNIT_ATTRIBUTE = "unit";
    private const string CONTENT_ATTRIBUTE = "content";

    /// <summary>
    /// A total at or below this is nothing left.
    /// </summary>
    private const float QUANTITY_TOLERANCE = 0.0001f;
    #endregion Consts

    #region Members
    private Recipe m_Recipe;
    private int m_CurrentStepIndex = -1;

    private Dictionary<string, RecipeItem> m_BowlsInRecipe = new Dictionary<string, RecipeItem>();
    private Dictionary<string, Dessert> m_DessertsInRecipe = new Dictionary<string, Dessert>();
    private Dictionary<string, RecipeItem> m_ItemsInRecipe = new Dictionary<string, RecipeItem>();
    private Dictionary<string, IngredientObject> m_PersistantIngredients = new Dictionary<string, IngredientObject>();

    private Dictionary<string, Ingredient> m_Ingredients = new Dictionary<string, Ingredient>();
    private Dictionary<string, RecipeIngredient> m_RecipeIngredients = new Dictionary<string, RecipeIngredient>();

    private Texture2D m_DessertPhoto;
    private Texture2D m_RecipePhoto;
    private SpecialOrder m_NewlyCompletedSpecialOrder;
    private bool m_IsNewSpecialOrderUnlocked;
    #endregion Members

    #region Singleton Setup
    private static RecipeManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named RecipeManager and its component, or creates whichever is
    /// missing; a new manager reads the ingredient data.
    /// </summary>
    public static RecipeManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("RecipeManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("RecipeManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<RecipeManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<RecipeManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour
    void Awake()
    {
        LoadIngredients();
    }

    void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion MonoBehaviour

    #region Properties
    /// <summary>
    /// The recipe being played, or null.
    /// </summary>
    public Recipe Recipe
    {
        get { return m_Recipe; }
    }

    /// <summary>
    /// Index of the current step in the recipe; -1 without a recipe.
    /// </summary>
    public int CurrentStepIndex
    {
        get { return m_CurrentStepIndex; }
    }

    public Dictionary<string, RecipeItem> BowlsInRecipe
    {
        get { return m_BowlsInRecipe; }
    }

    public Dictionary<string, Dessert> DessertsInRecipe
    {
        get { return m_DessertsInRecipe; }
    }

    /// <summary>
    /// Ingredient objects registered to be reused from step to step, by ingredient type.
    /// </summary>
    public Dictionary<string, IngredientObject> PersistantIngredients
    {
        get { return m_PersistantIngredients; }
    }

    /// <summary>
    /// The game's ingredients (tint, unit), by asset name.
    /// </summary>
    public Dictionary<string, Ingredient> Ingredients
    {
        get { return m_Ingredients; }
    }

    /// <summary>
    /// The ingredient totals of the recipe being played, by type: a copy, so the totals change
    /// only through AddIngredientToRecipe and RemoveIngredientFromRecipe.
    /// </summary>
    public Dictionary<string, RecipeIngredient> RecipeIngredients
    {
        get
        {
            Dictionary<string, RecipeIngredient> totals = new Dictionary<string, RecipeIngredient>();
            foreach (KeyValuePair<string, RecipeIngredient> entry in m_RecipeIngredients)
            {
                totals.Add(entry.Key, new RecipeIngredient(entry.Key, entry.Value.Quantity, entry.Value.QuantityUnit));
            }
            return totals;
        }
    }

    /// <summary>
    /// Photo of the finished dessert, taken at the payoff.
    /// </summary>
    public Texture2D DessertPhoto
    {
        get { return m_DessertPhoto; }
        set { m_DessertPhoto = value; }
    }

    /// <summary>
    /// Picture of the recipe card, for sharing.
    /// </summary>
    public Texture2D RecipePhoto
    {
        get { return m_RecipePhoto; }
        set { m_RecipePhoto = value; }
    }

    /// <summary>
    /// The special order completed by the last recipe, until the main menu has celebrated it;
    /// kept when the recipe is exited.
    /// </summary>
    public SpecialOrder NewlyCompletedSpecialOrder
    {
        get { return m_NewlyCompletedSpecialOrder; }
        set { m_NewlyCompletedSpecialOrder = value; }
    }

    /// <summary>
    /// True when the special order just completed made another one available.
    /// </summary>
    public bool IsNewSpecialOrderUnlocked
    {
        get { return m_IsNewSpecialOrderUnlocked; }
        set { m_IsNewSpecialOrderUnlocked = value; }
    }
    #endregion Properties

    #region Recipe
    /// <summary>
    /// Loads the recipe file Resources/Recipes/&lt;recipeName&gt; (ending the recipe being played
    /// first): builds its steps, creates and registers its bowls, desserts and items, makes its
    /// first step current, picks its special order and starts it. An unknown name is logged and
    /// loads nothing.
    /// </summary>
    public void LoadRecipe(string recipeName)
    {
        TextAsset asset = string.IsNullOrEmpty(recipeName) ? null : Resources.Load(RECIPES_PATH + recipeName) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("There is no recipe named " + recipeName);
            return;
        }

        SecurityElement root = SecurityElementExtensions.Parse(asset.text);
        if (root == null)
        {
            Debug.LogError("The recipe " + recipeName + " is empty");
            return;
        }

        if (m_Recipe != null)
        {
            ExitRecipe();
        }

        List<RecipeStep> steps = new List<RecipeStep>();
        if (root.Children != null)
        {
            foreach (SecurityElement child in root.Children)
            {
                switch (child.Tag)
                {
                    case BOWL_TAG:
                        RecipeItem bowl = CreateRecipeItem<RecipeItem>(child, BOWL_FOLDER);
                        RegisterRecipeItem(child.Attribute(ID_ATTRIBUTE), bowl, m_BowlsInRecipe);
                        if (bowl is Bowl && !string.IsNullOrEmpty(child.Attribute(CONTENT_ATTRIBUTE)))
                        {
                            ((Bowl)bowl).AddIngredient(child.Attribute(CONTENT_ATTRIBUTE), 1f, false);
                        }
                        break;
                    case DESSERT_TAG:
                        RegisterRecipeItem(child.Attribute(ID_ATTRIBUTE), CreateRecipeItem<Dessert>(child, DESSERT_FOLDER), m_DessertsInRecipe);
                        break;
                    case ITEM_TAG:
                        RegisterRecipeItem(child.Attribute(ID_ATTRIBUTE), CreateRecipeItem<RecipeItem>(child, ITEM_FOLDER), m_ItemsInRecipe);
                        break;
                    default:
                        // An unknown tag is logged by the builder and left out.
                        RecipeStep step = RecipeStepBuilder.BuildStep(child);
                        if (step != null)
                        {
                            steps.Add(step);
                        }
                        break;
                }
            }
        }

        m_Recipe = new Recipe(recipeName, root.Attribute(INGREDIENT_KEY_ATTRIBUTE), root.Attribute(INSTRUCTION_KEY_ATTRIBUTE), steps);
        m_CurrentStepIndex = steps.Count > 0 ? 0 : -1;
        m_Recipe.CurrentSpecialOrder = SpecialOrderManager.Instance.FindFirstIncompleteSpecialOrder();

        FlowManager.Instance.TriggerAction(FLOW_ACTION_START_RECIPE, null, null);
    }

    /// <summary>
    /// Ends the recipe: destroys its bowls, desserts and items (created or registered), and
    /// clears the steps, the ingredient totals and the photos. The newly completed special order
    /// is kept for the main menu.
    /// </summary>
    public void ExitRecipe()
    {
        DestroyItems(m_BowlsInRecipe);
        DestroyItems(m_DessertsInRecipe);
        DestroyItems(m_ItemsInRecipe);
        DestroyItems(m_PersistantIngredients);

        m_RecipeIngredients.Clear();
        m_Recipe = null;
        m_CurrentStepIndex = -1;
        m_DessertPhoto = null;
        m_RecipePhoto = null;
        m_IsNewSpecialOrderUnlocked = false;
    }
    #endregion Recipe

    #region Steps
    /// <summary>
    /// The current step, or null without a recipe.
    /// </summary>
    public RecipeStep GetCurrentRecipeStep()
    {
        return m_Recipe != null ? m_Recipe.GetRecipeStep(m_CurrentStepIndex) : null;
    }

    /// <summary>
    /// Makes the next step current. False (nothing changes) at the last step or without a recipe.
    /// </summary>
    public bool GoToNextStep()
    {
        if (m_Recipe == null || m_CurrentStepIndex + 1 >= m_Recipe.NbRecipeSteps)
        {
            return false;
        }

        m_CurrentStepIndex++;
        return true;
    }

    /// <summary>
    /// Makes the nearest earlier step that doesn't ask to be skipped (ShouldSkipStepOnPrevious)
    /// current. False (nothing changes) when there is none or without a recipe.
    /// </summary>
    public bool GoToPreviousStep()
    {
        if (m_Recipe == null)
        {
            return false;
        }

        int index = m_CurrentStepIndex - 1;
        while (index >= 0 && m_Recipe.GetRecipeStep(index).ShouldSkipStepOnPrevious())
        {
            index--;
        }

        if (index < 0)
        {
            return false;
        }

        m_CurrentStepIndex = index;
        return true;
    }
    #endregion Steps

    #region Recipe Items
    /// <summary>
    /// The recipe's item, bowl, dessert or persistent ingredient with that ID, or null.
    /// </summary>
    public RecipeItem GetRecipeItem(string itemId)
    {
        if (string.IsNullOrEmpty(itemId))
        {
            return null;
        }

        if (m_ItemsInRecipe.ContainsKey(itemId))
        {
            return m_ItemsInRecipe[itemId];
        }
        if (m_BowlsInRecipe.ContainsKey(itemId))
        {
            return m_BowlsInRecipe[itemId];
        }
        if (m_DessertsInRecipe.ContainsKey(itemId))
        {
            return m_DessertsInRecipe[itemId];
        }
        if (m_PersistantIngredients.ContainsKey(itemId))
        {
            return m_PersistantIngredients[itemId];
        }
        return null;
    }

    /// <summary>
    /// Adds a recipe item (or a GameObject carrying one) under an ID, replacing one registered
    /// under it: a dessert goes with the desserts, an ingredient object with the persistent
    /// ingredients, a bowl with the bowls, any other item with the items. Anything else is
    /// logged and ignored.
    /// </summary>
    public void RegisterRecipeItem(string id, object item)
    {
        RecipeItem recipeItem = ToRecipeItem(item);
        if (string.IsNullOrEmpty(id) || recipeItem == null)
        {
            Debug.LogWarning("Can't register " + item + " as the recipe item " + id);
            return;
        }

        if (recipeItem is Dessert)
        {
            m_DessertsInRecipe[id] = (Dessert)recipeItem;
        }
        else if (recipeItem is IngredientObject)
        {
            m_PersistantIngredients[id] = (IngredientObject)recipeItem;
        }
        else if (recipeItem is Bowl)
        {
            m_BowlsInRecipe[id] = recipeItem;
        }
        else
        {
            m_ItemsInRecipe[id] = recipeItem;
        }
    }

    /// <summary>
    /// Removes the registration of that item under that ID; a null item removes whatever is
    /// registered under the ID. The item itself is left in the scene.
    /// </summary>
    public void UnregisterRecipeItem(string id, object item)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        RecipeItem recipeItem = ToRecipeItem(item);
        Unregister(m_BowlsInRecipe, id, recipeItem);
        Unregister(m_DessertsInRecipe, id, recipeItem);
        Unregister(m_ItemsInRecipe, id, recipeItem);
        Unregister(m_PersistantIngredients, id, recipeItem);
    }
    #endregion Recipe Items

    #region Ingredient Totals
    /// <summary>
    /// Adds an amount of an ingredient to the recipe's totals. An amount in another unit than the
    /// one already counted is logged and left out.
    /// </summary>
    public void AddIngredientToRecipe(string ingredientType, float quantity, BakingEnums.eIngredientUnit unit)
    {
        if (string.IsNullOrEmpty(ingredientType))
        {
            return;
        }

        RecipeIngredient total;
        if (!m_RecipeIngredients.TryGetValue(ingredientType, out total))
        {
            m_RecipeIngredients.Add(ingredientType, new RecipeIngredient(ingredientType, quantity, unit));
        }
        else if (total.QuantityUnit == unit)
        {
            total.AddQuantity(quantity);
        }
        else
        {
            Debug.LogError("Trying to add " + ingredientType + " in " + unit + " to a total in " + total.QuantityUnit);
        }
    }

    /// <summary>
    /// Takes an amount of an ingredient out of the recipe's totals; the ingredient is dropped
    /// once nothing of it is left.
    /// </summary>
    public void RemoveIngredientFromRecipe(string ingredientType, float quantity)
    {
        RecipeIngredient total;
        if (string.IsNullOrEmpty(ingredientType) || !m_RecipeIngredients.TryGetValue(ingredientType, out total))
        {
            return;
        }

        total.AddQuantity(-quantity);
        if (total.Quantity <= QUANTITY_TOLERANCE)
        {
            m_RecipeIngredients.Remove(ingredientType);
        }
    }
    #endregion Ingredient Totals

    #region Private Methods
    /// <summary>
    /// Reads the ingredient data: &lt;Ingredient name="Butter" tint="#F7E08A" unit="TABLESPOON"/&gt;
    /// elements under the root.
    /// </summary>
    private void LoadIngredients()
    {
        m_Ingredients.Clear();

        TextAsset asset = Resources.Load(INGREDIENTS_PATH) as TextAsset;
        SecurityElement root = asset != null ? SecurityElementExtensions.Parse(asset.text) : null;
        if (root == null || root.Children == null)
        {
            Debug.LogError("No ingredient data at " + INGREDIENTS_PATH);
            return;
        }

        foreach (SecurityElement element in root.Children)
        {
            string name = element.Attribute(NAME_ATTRIBUTE);
            if (string.IsNullOrEmpty(name))
            {
                continue;
            }

            string unitName = element.Attribute(UNIT_ATTRIBUTE);
            BakingEnums.eIngredientUnit unit = string.IsNullOrEmpty(unitName)
                ? BakingEnums.eIngredientUnit.UNIT
                : (BakingEnums.eIngredientUnit)System.Enum.Parse(typeof(BakingEnums.eIngredientUnit), unitName);

            m_Ingredients[name] = new Ingredient(ParseColor(element.Attribute(TINT_ATTRIBUTE)), unit);
        }
    }

    /// <summary>
    /// "#RRGGBB" or "#RRGGBBAA"; anything else gives white.
    /// </summary>
    private static Color ParseColor(string text)
    {
        uint value;
        if (text != null && text.StartsWith("#") && (text.Length == 7 || text.Length == 9) &&
            uint.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
        {
            if (text.Length == 7)
            {
                value = (value << 8) | 0xFF;
            }
            return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f, ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }
        return new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Creates an object of the recipe from its prefab, named by its ID and left inactive until a
    /// step displays it. Null (logged) when the prefab or its component is missing.
    /// </summary>
    private T CreateRecipeItem<T>(SecurityElement element, string defaultFolder) where T : RecipeItem
    {
        string id = element.Attribute(ID_ATTRIBUTE);
        string prefab = element.Attribute(PREFAB_ATTRIBUTE);
        string path = element.Attribute(PATH_ATTRIBUTE);

        T item = RecipeAssetsLoader.LoadAssetItem<T>(string.IsNullOrEmpty(prefab) ? id : prefab, string.IsNullOrEmpty(path) ? defaultFolder : path);
        if (item == null)
        {
            Debug.LogError("The recipe item " + id + " could not be created");
            return null;
        }

        item.gameObject.name = id;
        item.gameObject.SetActive(false);
        return item;
    }

    private static void RegisterRecipeItem<T>(string id, T item, Dictionary<string, T> items) where T : RecipeItem
    {
        if (!string.IsNullOrEmpty(id) && item != null)
        {
            items[id] = item;
        }
    }

    private static RecipeItem ToRecipeItem(object item)
    {
        if (item is GameObject)
        {
            return ((GameObject)item).GetComponent<RecipeItem>();
        }
        return item as RecipeItem;
    }

    private static void Unregister<T>(Dictionary<string, T> items, string id, RecipeItem item) where T : RecipeItem
    {
        T registered;
        if (items.TryGetValue(id, out registered) && (item == null || registered == item))
        {
            items.Remove(id);
        }
    }

    private static void DestroyItems<T>(Dictionary<string, T> items) where T : RecipeItem
    {
        foreach (T item in items.Values)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        items.Clear();
    }
    #endregion Private Methods
}
