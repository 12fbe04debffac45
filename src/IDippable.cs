using System;
using System.Collections.Generic;
using UnityEngine;

public interface IDippable
{
    void RevealDippingLayer(Color color);
    void HideDippingLayer();
    /// Implemented by all four IDippable classes, never called through the interface.
    bool IsDipped();
}
