using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class CompletedRecipeData
{
    public CompletedRecipeData(string recipeTitle, string ingredientsTitle, string ingredients, string instructionsTitle, string instructions, SpecialOrder completedSpecialOrder) { }
    public string RecipeTitle { get { throw new NotImplementedException(); } }
    public string IngredientsTitle { get { throw new NotImplementedException(); } }
    public string Ingredients { get { throw new NotImplementedException(); } }
    public string InstructionsTitle { get { throw new NotImplementedException(); } }
    public string Instructions { get { throw new NotImplementedException(); } }
}
