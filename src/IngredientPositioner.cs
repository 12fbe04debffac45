using System;
using System.Collections.Generic;
using UnityEngine;

/// PLACEHOLDER NAME: type of AddIngredientsSceneSetup.m_IngredientPositioner (never named in the files).
public class IngredientPositioner : MonoBehaviour
{
    public void ForceUpdatePosition() { }
    public void AddIngredient(GameObject ingredient) { }
}
