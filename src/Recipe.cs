using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// PLACEHOLDER NAME: type of RecipeManager.Instance.Recipe (never named in the files).
public class Recipe
{
    public string RecipeName { get { throw new NotImplementedException(); } }
    public int NbRecipeSteps { get { throw new NotImplementedException(); } }
    public string IngredientKey { get { throw new NotImplementedException(); } }
    public string InstructionKey { get { throw new NotImplementedException(); } }
    public SpecialOrder CurrentSpecialOrder { get { throw new NotImplementedException(); } }
    public RecipeStep GetRecipeStep(int index) { throw new NotImplementedException(); }
}
