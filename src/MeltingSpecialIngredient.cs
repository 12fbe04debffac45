using System;
using System.Collections.Generic;
using UnityEngine;

public class MeltingSpecialIngredient : SpecialIngredient
{
    public bool HasMelt { get { throw new NotImplementedException(); } }
    public float MixedRatio { get { throw new NotImplementedException(); } }
    public void PlayMeltingAnimation() { }
    public void AddMeltingAnimation(Animation animation) { }
}
