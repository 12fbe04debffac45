using UnityEngine;

/// <summary>
/// An ingredient of the game's ingredient data: its tint (the colour it gives a mixture) and the
/// unit it is measured in unless a recipe says otherwise.
/// </summary>
public class Ingredient
{
    #region Members

    private Color m_Tint;
    private BakingEnums.eIngredientUnit m_Unit;

    #endregion

    public Ingredient(Color tint, BakingEnums.eIngredientUnit unit)
    {
        m_Tint = tint;
        m_Unit = unit;
    }

    #region Properties

    public Color Tint
    {
        get { return m_Tint; }
    }

    public BakingEnums.eIngredientUnit Unit
    {
        get { return m_Unit; }
    }

    #endregion
}
