using System;
using UnityEngine;

/// <summary>
/// The prefabs the game loads, as blank placeholders wired as the game's prefabs would be
/// (see PrefabBuilder): the views the flow opens and the items of the recipes.
/// </summary>
public static partial class Catalogue
{
    public const string VIEWS = "Prefabs/Views/";
    public const string SCENE = "Prefabs/GameScene/";

    public static void Register()
    {
        RegisterViews();
        RegisterItems();
    }

    private static void RegisterItems()
    {
        foreach (string bowl in new[] { "MixingBowl", "ChocolateBowl", "Saucepan", "SaucerPan", "SquarePan", "Blender", "Glass" })
        {
            PrefabBuilder.Register<Bowl>(SCENE + "Bowl/" + bowl);
        }
        PrefabBuilder.Register<FruitPopMold>(SCENE + "Bowl/FruitPopMold");
        PrefabBuilder.Register<CakePop>(SCENE + "Dessert/CakePop");
        PrefabBuilder.Register<CakePopZoomIn>(SCENE + "Dessert/CakePopZoomIn");
        PrefabBuilder.Register<CakePopBouquet>(SCENE + "Dessert/CakePopBouquet");
        PrefabBuilder.Register<Dessert>(SCENE + "Dessert/CandyApple");
        PrefabBuilder.Register<FruitPop>(SCENE + "Dessert/FruitPop");
    }
}
