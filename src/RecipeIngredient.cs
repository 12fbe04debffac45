using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class RecipeIngredient
{
    public RecipeIngredient(string ingredientType, string quantity, BakingEnums.eIngredientUnit unit) { }
    public RecipeIngredient(string ingredientType, float quantity, BakingEnums.eIngredientUnit unit) { }
    public string IngredientType { get { throw new NotImplementedException(); } }
    public float Quantity { get { throw new NotImplementedException(); } set { } }
    public float InitialQuantity { get { throw new NotImplementedException(); } }
    public BakingEnums.eIngredientUnit QuantityUnit { get { throw new NotImplementedException(); } }
    public void AddQuantity(float quantity) { }
}
