using System.Collections.Generic;
using System.Globalization;
using System.Security;
using UnityEngine;

/// <summary>
/// Singleton holding the friends' special orders, read from the data file
/// Resources/Data/SpecialOrders:
/// <code>
/// &lt;SpecialOrders&gt;
///   &lt;SpecialOrder name="RaspberryFruitPops" friend="Raspberry" recipe="FRUIT_POPS"&gt;
///     &lt;Request name="Raspberry" quantity="1"/&gt;
///   &lt;/SpecialOrder&gt;
/// &lt;/SpecialOrders&gt;
/// </code>
/// Orders are offered in file order; a request without quantity asks for 1.
/// </summary>
public class SpecialOrderManager : MonoBehaviour
{
    #region Consts
    private const string SPECIAL_ORDERS_PATH = "Data/SpecialOrders";
    private const string REQUEST_TAG = "Request";
    private const string NAME_ATTRIBUTE = "name";
    private const string FRIEND_ATTRIBUTE = "friend";
    private const string RECIPE_ATTRIBUTE = "recipe";
    private const string QUANTITY_ATTRIBUTE = "quantity";
    #endregion Consts

    #region Members
    private List<SpecialOrder> m_SpecialOrders = new List<SpecialOrder>();
    #endregion Members

    #region Singleton Setup
    private static SpecialOrderManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named SpecialOrderManager and its component, or creates whichever is
    /// missing; a new manager reads the orders.
    /// </summary>
    public static SpecialOrderManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("SpecialOrderManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("SpecialOrderManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<SpecialOrderManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<SpecialOrderManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour
    void Awake()
    {
        LoadSpecialOrders();
    }

    void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// The first order not completed yet for the recipe being played (for any dessert when no
    /// recipe is played), or null when all are completed.
    /// </summary>
    public SpecialOrder FindFirstIncompleteSpecialOrder()
    {
        Recipe recipe = RecipeManager.Instance.Recipe;
        string dessert = recipe != null ? BakingEnums.AssetNameToEnum(recipe.RecipeName) : null;

        foreach (SpecialOrder order in m_SpecialOrders)
        {
            if ((dessert == null || order.Recipe.ToString() == dessert) && !order.IsCompleted)
            {
                return order;
            }
        }
        return null;
    }

    /// <summary>
    /// True when an order other than the given one, for the same dessert, is not completed.
    /// </summary>
    public bool HasOtherIncompleteSpecialOrder(SpecialOrder specialOrder)
    {
        foreach (SpecialOrder order in m_SpecialOrders)
        {
            if (order != specialOrder && order.Recipe == specialOrder.Recipe && !order.IsCompleted)
            {
                return true;
            }
        }
        return false;
    }
    #endregion Public Methods

    #region Private Methods
    private void LoadSpecialOrders()
    {
        m_SpecialOrders.Clear();

        TextAsset asset = Resources.Load(SPECIAL_ORDERS_PATH) as TextAsset;
        SecurityElement root = asset != null ? SecurityElementExtensions.Parse(asset.text) : null;
        if (root == null || root.Children == null)
        {
            Debug.LogError("No special orders at " + SPECIAL_ORDERS_PATH);
            return;
        }

        foreach (SecurityElement element in root.Children)
        {
            List<string> requestedItems = new List<string>();
            List<float> requestedQuantities = new List<float>();
            if (element.Children != null)
            {
                foreach (SecurityElement request in element.Children)
                {
                    if (request.Tag == REQUEST_TAG)
                    {
                        float quantity;
                        string quantityText = request.Attribute(QUANTITY_ATTRIBUTE);
                        if (quantityText == null || !float.TryParse(quantityText, NumberStyles.Float, CultureInfo.InvariantCulture, out quantity))
                        {
                            quantity = 1f;
                        }
                        requestedItems.Add(request.Attribute(NAME_ATTRIBUTE));
                        requestedQuantities.Add(quantity);
                    }
                }
            }

            BakingEnums.eDessertTypes recipe = (BakingEnums.eDessertTypes)System.Enum.Parse(typeof(BakingEnums.eDessertTypes), element.Attribute(RECIPE_ATTRIBUTE));
            m_SpecialOrders.Add(new SpecialOrder(element.Attribute(NAME_ATTRIBUTE), element.Attribute(FRIEND_ATTRIBUTE), recipe, requestedItems, requestedQuantities));
        }
    }
    #endregion Private Methods
}
