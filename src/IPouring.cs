using System;
using System.Collections.Generic;
using UnityEngine;

public interface IPouring
{
    void BeginPouring();
    void PausePouring();
    /// Implemented by TiltableIngredientObject, never called through the interface.
    bool IsPouring();
}
