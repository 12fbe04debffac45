using System.Collections.Generic;

/// <summary>
/// A friend's special order: a dessert to make, with requests on what it holds (e.g. "Raspberry"
/// for raspberries in the fruit pops). Requests are checked against the recipe being played: its
/// ingredient totals and the items added in its steps. Completion is kept by SaveManager.
/// </summary>
public class SpecialOrder
{
    #region Members

    private string m_OrderName;
    private string m_Friend;
    private BakingEnums.eDessertTypes m_Recipe;
    private List<string> m_RequestedItems;
    private List<float> m_RequestedQuantities;
    private List<bool> m_AccomplishedRequests = new List<bool>();
    private bool m_IsRecipeMatching;

    #endregion

    /// <summary>
    /// Request i asks for requestedQuantities[i] of requestedItems[i] (an ingredient or step item
    /// asset name).
    /// </summary>
    public SpecialOrder(string orderName, string friend, BakingEnums.eDessertTypes recipe, List<string> requestedItems, List<float> requestedQuantities)
    {
        m_OrderName = orderName;
        m_Friend = friend;
        m_Recipe = recipe;
        m_RequestedItems = requestedItems;
        m_RequestedQuantities = requestedQuantities;
        for (int i = 0; i < m_RequestedItems.Count; ++i)
        {
            m_AccomplishedRequests.Add(false);
        }
    }

    #region Properties

    /// <summary>
    /// The order's unique name; also names its photo file.
    /// </summary>
    public string OrderName
    {
        get { return m_OrderName; }
    }

    /// <summary>
    /// The friend who ordered ("Raspberry", "Orange", "blueberry", "Lemon", "Plum", "Huck").
    /// </summary>
    public string Friend
    {
        get { return m_Friend; }
    }

    /// <summary>
    /// The dessert ordered; its name is the main menu item ID of that dessert.
    /// </summary>
    public BakingEnums.eDessertTypes Recipe
    {
        get { return m_Recipe; }
    }

    /// <summary>
    /// Whether the order was completed, as saved.
    /// </summary>
    public bool IsCompleted
    {
        get { return SaveManager.Instance.IsSpecialOrderCompleted(m_OrderName); }
        set { SaveManager.Instance.SetSpecialOrderCompleted(m_OrderName, value); }
    }

    /// <summary>
    /// True when, at the last UpdateRequestAccomplishment, the recipe played was the ordered
    /// dessert and every request was met.
    /// </summary>
    public bool IsAllRequestsAccomplished
    {
        get { return m_IsRecipeMatching && !m_AccomplishedRequests.Contains(false); }
    }

    /// <summary>
    /// True when another order of the same dessert is still to be completed, so completing this
    /// one makes a new order available.
    /// </summary>
    public bool CanUnlockSpecialOrders
    {
        get { return SpecialOrderManager.Instance.HasOtherIncompleteSpecialOrder(this); }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Checks each request against the recipe being played: met when the recipe is the ordered
    /// dessert and its ingredient totals plus the items added in its steps hold at least the
    /// requested quantity.
    /// </summary>
    public void UpdateRequestAccomplishment()
    {
        Recipe recipe = RecipeManager.Instance.Recipe;
        m_IsRecipeMatching = recipe != null && BakingEnums.AssetNameToEnum(recipe.RecipeName) == m_Recipe.ToString();

        Dictionary<string, RecipeIngredient> totals = RecipeManager.Instance.RecipeIngredients;
        for (int i = 0; i < m_RequestedItems.Count; ++i)
        {
            m_AccomplishedRequests[i] = m_IsRecipeMatching && GetHeldQuantity(recipe, totals, m_RequestedItems[i]) >= m_RequestedQuantities[i];
        }
    }

    #endregion

    #region Private Methods

    private static float GetHeldQuantity(Recipe recipe, Dictionary<string, RecipeIngredient> totals, string itemName)
    {
        float quantity = totals.ContainsKey(itemName) ? totals[itemName].Quantity : 0f;
        for (int i = 0; i < recipe.NbRecipeSteps; ++i)
        {
            float added;
            if (recipe.GetRecipeStep(i).AddedItems.TryGetValue(itemName, out added))
            {
                quantity += added;
            }
        }
        return quantity;
    }

    #endregion
}
