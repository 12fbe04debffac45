using System;
using System.Collections.Generic;
using UnityEngine;

public class RecipeManager
{
    public static RecipeManager Instance { get { throw new NotImplementedException(); } }
    public static bool IsInstanceNull { get { throw new NotImplementedException(); } }

    public Recipe Recipe { get { throw new NotImplementedException(); } }
    public Dictionary<string, RecipeItem> BowlsInRecipe { get { throw new NotImplementedException(); } }
    public Dictionary<string, Dessert> DessertsInRecipe { get { throw new NotImplementedException(); } }
    public Dictionary<string, IngredientObject> PersistantIngredients { get { throw new NotImplementedException(); } }
    public Dictionary<string, Ingredient> Ingredients { get { throw new NotImplementedException(); } }
    public Texture2D DessertPhoto { get { throw new NotImplementedException(); } set { } }
    public Texture2D RecipePhoto { get { throw new NotImplementedException(); } set { } }
    public SpecialOrder NewlyCompletedSpecialOrder { get { throw new NotImplementedException(); } set { } }
    public bool IsNewSpecialOrderUnlocked { set { } }

    public RecipeStep GetCurrentRecipeStep() { throw new NotImplementedException(); }
    public RecipeItem GetRecipeItem(string itemId) { throw new NotImplementedException(); }
    public void RegisterRecipeItem(string id, object item) { }
    public void UnregisterRecipeItem(string id, object item) { }
    public void AddIngredientToRecipe(string ingredientType, float quantity, BakingEnums.eIngredientUnit unit) { }
    public void RemoveIngredientFromRecipe(string ingredientType, float quantity) { }
    public void LoadRecipe(string recipeName) { }
    public void ExitRecipe() { }

    public int CurrentStepIndex { get { throw new NotImplementedException(); } }
    public bool GoToNextStep() { throw new NotImplementedException(); }
    public bool GoToPreviousStep() { throw new NotImplementedException(); }
}
