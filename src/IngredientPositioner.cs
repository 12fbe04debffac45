using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holder of a step's ingredient objects (they are its children). It lines them up in a row
/// centred on itself, m_Spacing apart, in the order they were added.
/// </summary>
public class IngredientPositioner : MonoBehaviour
{
    #region Constants

    protected const float DEFAULT_SPACING = 150f;

    #endregion

    #region Members

    /// <summary>
    /// Distance between two neighbouring ingredients, in world units.
    /// </summary>
    [SerializeField]
    protected float m_Spacing = DEFAULT_SPACING;

    protected List<GameObject> m_Ingredients = new List<GameObject>();

    #endregion

    #region Public Methods

    /// <summary>
    /// Places every ingredient still there at its spot in the row.
    /// </summary>
    public void ForceUpdatePosition()
    {
        m_Ingredients.RemoveAll(ingredient => ingredient == null);

        float firstX = -0.5f * m_Spacing * (m_Ingredients.Count - 1);
        for (int i = 0; i < m_Ingredients.Count; ++i)
        {
            Transform ingredient = m_Ingredients[i].transform;
            ingredient.localPosition = new Vector3(firstX + (i * m_Spacing), 0f, ingredient.localPosition.z);
        }
    }

    /// <summary>
    /// Adds an ingredient at the end of the row.
    /// </summary>
    public void AddIngredient(GameObject ingredient)
    {
        if (!m_Ingredients.Contains(ingredient))
        {
            m_Ingredients.Add(ingredient);
        }
    }

    #endregion

    #region MonoBehaviour

    protected virtual void OnDestroy()
    {
        m_Ingredients.Clear();
    }

    #endregion
}
