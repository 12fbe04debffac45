using System;
using System.Collections.Generic;
using UnityEngine;

/// Must derive from Bowl: JuiceIngredientObject does (m_Bowl as FruitPopMold) with m_Bowl typed Bowl.
public class FruitPopMold : Bowl
{
    public List<string> FruitLayers { get { throw new NotImplementedException(); } }
    public List<BudgeSprite> GetStick() { throw new NotImplementedException(); }
    public List<Color> GetLiquidColors() { throw new NotImplementedException(); }
    public void OnAddIngredient(string ingredientType) { }
}
