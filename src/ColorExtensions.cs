using UnityEngine;

/// <summary>
/// Lighter and darker shades of a colour, used for highlights and outlines.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// Moves each channel towards white by the given share: 0 keeps the colour, 1 gives white.
    /// Alpha is kept. Example: (0.5, 0, 1) lightened by 0.2 gives (0.6, 0.2, 1).
    /// </summary>
    public static Color Lighten(this Color color, float amount)
    {
        return new Color(color.r + (1f - color.r) * amount,
                         color.g + (1f - color.g) * amount,
                         color.b + (1f - color.b) * amount,
                         color.a);
    }

    /// <summary>
    /// Moves each channel towards black by the given share: 0 keeps the colour, 1 gives black.
    /// Alpha is kept. Example: (0.5, 0, 1) darkened by 0.2 gives (0.4, 0, 0.8).
    /// </summary>
    public static Color Darken(this Color color, float amount)
    {
        return new Color(color.r * (1f - amount),
                         color.g * (1f - amount),
                         color.b * (1f - amount),
                         color.a);
    }
}
