using System;
using System.Collections.Generic;
using UnityEngine;

/// Name = the property name Bowl.BowlContentController (type itself never written in the files).
public class BowlContentController : MonoBehaviour
{
    /// Type never named; only compared with / cast to ScalableMixture.
    public MonoBehaviour CurrentBowlContent { get { throw new NotImplementedException(); } }
    public bool ContainsMeltingIngredientUnmelt() { throw new NotImplementedException(); }
    public SpecialIngredient GetLastAddedSpecialIngredient(string ingredientType) { throw new NotImplementedException(); }
    public void OnMixingAction(float mixedRatio) { }
    public Vector3 GetBottomPosition() { throw new NotImplementedException(); }
    public float GetBowlMinWidth() { throw new NotImplementedException(); }
}
