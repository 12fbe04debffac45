using System;
using System.Collections.Generic;
using UnityEngine;

public class Bowl : RecipeItem
{
    public Transform m_AddIngredientAnchor;
    public BowlContentController BowlContentController { get { throw new NotImplementedException(); } }
    public void AddIngredient(string ingredientType, float quantity, bool isTransfer) { }
    public Color GetAverageTint() { throw new NotImplementedException(); }
    public bool ContainsIngredient(string ingredientType) { throw new NotImplementedException(); }
    public void CopyContentFrom(Bowl bowl) { }
}
