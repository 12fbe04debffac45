using System.Text;

/// <summary>
/// Enums of the baking data (ingredient units, desserts) and the name conversion used to build
/// enum names and localization keys from asset names.
/// </summary>
public class BakingEnums
{
    #region Enums

    /// <summary>
    /// Unit of an ingredient quantity; the recipe data names it exactly ("CUP").
    /// </summary>
    public enum eIngredientUnit
    {
        UNIT,
        CUP,
        TABLESPOON,
        TEASPOON,
    }

    /// <summary>
    /// The desserts of the main menu, in menu order; a menu button's ID is its value.
    /// </summary>
    public enum eDessertTypes
    {
        CAKE_POPS,
        CANDY_APPLE,
        CRISPY_SQUARES,
        FRUIT_POPS,
        SMOOTHIE,
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Turns an asset name into an enum name: words split where a capital follows a small letter
    /// or a digit, joined by '_' in capitals. Example: "FruitPops" gives "FRUIT_POPS" and
    /// "WhiteChocolate" gives "WHITE_CHOCOLATE".
    /// </summary>
    public static string AssetNameToEnum(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return string.Empty;
        }

        StringBuilder enumName = new StringBuilder();
        for (int i = 0; i < assetName.Length; ++i)
        {
            char c = assetName[i];
            if (i > 0 && char.IsUpper(c) && (char.IsLower(assetName[i - 1]) || char.IsDigit(assetName[i - 1])))
            {
                enumName.Append('_');
            }
            enumName.Append(char.ToUpperInvariant(c));
        }

        return enumName.ToString();
    }

    #endregion
}
