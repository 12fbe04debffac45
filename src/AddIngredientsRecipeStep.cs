using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class AddIngredientsRecipeStep : RecipeStep
{
    public AddIngredientsRecipeStep(SecurityElement child) : base(child) { }
    public int SceneSetupIndex { get { throw new NotImplementedException(); } }
    public Dictionary<string, RecipeIngredient> ToAddIngredientsList { get { throw new NotImplementedException(); } }
    public Dictionary<string, RecipeIngredient> AddedIngredientsForInstruction { get { throw new NotImplementedException(); } }
    public static string GetIngredientText(Dictionary<string, RecipeIngredient> addedItems) { throw new NotImplementedException(); }
}
