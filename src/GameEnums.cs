using System.Text;

/// <summary>
/// Conversions between the game's asset names ("CakePops") and enum names ("CAKE_POPS").
/// </summary>
public static class GameEnums
{
    /// <summary>
    /// "CakePops" gives "CAKE_POPS"; the inverse of EnumToAssetName.
    /// </summary>
    public static string AssetNameToEnum(string assetName)
    {
        return BakingEnums.AssetNameToEnum(assetName);
    }

    /// <summary>
    /// "CAKE_POPS" gives "CakePops": each '_'-separated word keeps its first letter in capital and
    /// the rest in small letters. The inverse of AssetNameToEnum.
    /// </summary>
    public static string EnumToAssetName(string enumName)
    {
        if (string.IsNullOrEmpty(enumName))
        {
            return string.Empty;
        }

        StringBuilder assetName = new StringBuilder();
        foreach (string word in enumName.Split('_'))
        {
            if (word.Length > 0)
            {
                assetName.Append(char.ToUpperInvariant(word[0]));
                assetName.Append(word.Substring(1).ToLowerInvariant());
            }
        }

        return assetName.ToString();
    }
}
