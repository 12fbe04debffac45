using System.Globalization;

/// <summary>
/// An amount of one ingredient in a recipe: its type (asset name), its quantity and unit, and the
/// quantity it started with so a step can be reset.
/// </summary>
public class RecipeIngredient
{
    #region Members

    private string m_IngredientType;
    private float m_Quantity;
    private float m_InitialQuantity;
    private BakingEnums.eIngredientUnit m_QuantityUnit;

    #endregion

    #region Constructors

    /// <summary>
    /// The quantity is read from recipe text: a number ("2", "0.5"), a fraction ("1/2") or a
    /// whole number and a fraction ("1 1/2"). Text that is none of these is logged and gives 0.
    /// </summary>
    public RecipeIngredient(string ingredientType, string quantity, BakingEnums.eIngredientUnit unit)
        : this(ingredientType, ParseQuantity(quantity), unit)
    {
    }

    public RecipeIngredient(string ingredientType, float quantity, BakingEnums.eIngredientUnit unit)
    {
        m_IngredientType = ingredientType;
        m_Quantity = quantity;
        m_InitialQuantity = quantity;
        m_QuantityUnit = unit;
    }

    #endregion

    #region Properties

    public string IngredientType
    {
        get { return m_IngredientType; }
    }

    public float Quantity
    {
        get { return m_Quantity; }
        set { m_Quantity = value; }
    }

    /// <summary>
    /// The quantity given when the ingredient was created; changing Quantity leaves it.
    /// </summary>
    public float InitialQuantity
    {
        get { return m_InitialQuantity; }
    }

    public BakingEnums.eIngredientUnit QuantityUnit
    {
        get { return m_QuantityUnit; }
    }

    #endregion

    #region Public Methods

    public void AddQuantity(float quantity)
    {
        m_Quantity += quantity;
    }

    #endregion

    #region Private Methods

    private static float ParseQuantity(string text)
    {
        float total = 0f;
        if (!string.IsNullOrEmpty(text))
        {
            foreach (string part in text.Trim().Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                float value;
                string[] fraction = part.Split('/');
                if (fraction.Length == 2)
                {
                    float numerator, denominator;
                    if (float.TryParse(fraction[0], NumberStyles.Float, CultureInfo.InvariantCulture, out numerator) &&
                        float.TryParse(fraction[1], NumberStyles.Float, CultureInfo.InvariantCulture, out denominator) &&
                        denominator != 0f)
                    {
                        total += numerator / denominator;
                        continue;
                    }
                }
                else if (float.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    total += value;
                    continue;
                }

                UnityEngine.Debug.LogError("Can't read the ingredient quantity \"" + text + "\"");
                return 0f;
            }
        }
        return total;
    }

    #endregion
}
