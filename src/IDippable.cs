using UnityEngine;

/// <summary>
/// Something that can be dipped in a bowl: it shows a dipping layer of the bowl's colour.
/// </summary>
public interface IDippable
{
    /// <summary>
    /// Shows the dipping layer in the given colour.
    /// </summary>
    void RevealDippingLayer(Color color);

    /// <summary>
    /// Hides the dipping layer (undipped).
    /// </summary>
    void HideDippingLayer();

    /// <summary>
    /// Whether the dipping layer is shown.
    /// </summary>
    bool IsDipped();
}
