using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A container of the recipe (bowl, saucer pan, blender, mold) holding quantities of ingredients.
/// Its content controller shows what it holds.
/// </summary>
public class Bowl : RecipeItem
{
    #region Constants

    /// <summary>
    /// Quantities at or below this are treated as none left.
    /// </summary>
    protected const float EMPTY_QUANTITY = 0.0001f;

    #endregion

    #region Members

    /// <summary>
    /// Where ingredient objects go to pour into the bowl.
    /// </summary>
    public Transform m_AddIngredientAnchor;

    /// <summary>
    /// Quantity held for each ingredient type.
    /// </summary>
    protected Dictionary<string, float> m_Content = new Dictionary<string, float>();

    protected BowlContentController m_BowlContentController;

    #endregion

    #region Properties

    /// <summary>
    /// The controller showing the content, on the bowl or one of its children.
    /// </summary>
    public BowlContentController BowlContentController
    {
        get
        {
            if (m_BowlContentController == null)
            {
                m_BowlContentController = GetComponentInChildren<BowlContentController>();
            }
            return m_BowlContentController;
        }
    }

    /// <summary>
    /// Quantity held for each ingredient type.
    /// </summary>
    internal Dictionary<string, float> Content
    {
        get { return m_Content; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Adds a quantity of an ingredient, or takes it out when the quantity is negative. An
    /// ingredient whose quantity drops to zero is no longer in the bowl. A transfer brings content
    /// already poured elsewhere.
    /// </summary>
    public void AddIngredient(string ingredientType, float quantity, bool isTransfer)
    {
        float current = 0f;
        m_Content.TryGetValue(ingredientType, out current);
        current += quantity;

        if (current > EMPTY_QUANTITY)
        {
            m_Content[ingredientType] = current;
        }
        else
        {
            m_Content.Remove(ingredientType);
        }

        if (BowlContentController != null)
        {
            BowlContentController.OnIngredientAdded(ingredientType, quantity, isTransfer);
        }
    }

    /// <summary>
    /// Average tint of the content, each ingredient's tint weighted by its quantity. An empty bowl
    /// gives white.
    /// </summary>
    public Color GetAverageTint()
    {
        float r = 0f, g = 0f, b = 0f, a = 0f;
        float total = 0f;

        foreach (KeyValuePair<string, float> entry in m_Content)
        {
            if (!RecipeManager.Instance.Ingredients.ContainsKey(entry.Key))
            {
                continue;
            }

            Color tint = RecipeManager.Instance.Ingredients[entry.Key].Tint;
            r += tint.r * entry.Value;
            g += tint.g * entry.Value;
            b += tint.b * entry.Value;
            a += tint.a * entry.Value;
            total += entry.Value;
        }

        if (total <= 0f)
        {
            return Color.white;
        }

        return new Color(r / total, g / total, b / total, a / total);
    }

    /// <summary>
    /// Whether the bowl holds some of the ingredient.
    /// </summary>
    public bool ContainsIngredient(string ingredientType)
    {
        return m_Content.ContainsKey(ingredientType);
    }

    /// <summary>
    /// Replaces this bowl's content by a copy of the other bowl's content, brought as a transfer.
    /// </summary>
    public void CopyContentFrom(Bowl bowl)
    {
        List<KeyValuePair<string, float>> previousContent = new List<KeyValuePair<string, float>>(m_Content);
        List<KeyValuePair<string, float>> copiedContent = new List<KeyValuePair<string, float>>(bowl.m_Content);

        foreach (KeyValuePair<string, float> entry in previousContent)
        {
            AddIngredient(entry.Key, -entry.Value, true);
        }

        foreach (KeyValuePair<string, float> entry in copiedContent)
        {
            AddIngredient(entry.Key, entry.Value, true);
        }
    }

    #endregion
}
