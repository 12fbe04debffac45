using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// PLACEHOLDER NAME: value type of RecipeManager.Instance.Ingredients (never named in the files).
public class Ingredient
{
    public Color Tint { get { throw new NotImplementedException(); } }
}
