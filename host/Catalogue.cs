using System;
using UnityEngine;

/// <summary>
/// The prefabs the game loads, as blank placeholders wired as the game's prefabs would be
/// (see PrefabBuilder): the views the flow opens and the items of the recipes, each area in a file of its own.
/// </summary>
public static partial class Catalogue
{
    public const string VIEWS = "Prefabs/Views/";
    public const string SCENE = "Prefabs/GameScene/";

    public static void Register()
    {
        RegisterViews();
        RegisterIngredientParts();
        RegisterPaintingParts();
        RegisterApplianceParts();
        RegisterEndOfRecipeParts();
    }

    /// <summary>Bowls, ingredients, mixing and cutting tools, trays (Catalogue.Ingredients.cs).</summary>
    static partial void RegisterIngredientParts();

    /// <summary>Canvases, revealing tools, appliance buttons (Catalogue.Painting.cs).</summary>
    static partial void RegisterPaintingParts();

    /// <summary>Desserts, ovens, freezers, dipping, assembling, transfer, drink (Catalogue.Appliances.cs).</summary>
    static partial void RegisterApplianceParts();

    /// <summary>Payoff, recipe card, gallery, parent page, settings (Catalogue.EndOfRecipe.cs).</summary>
    static partial void RegisterEndOfRecipeParts();
}
