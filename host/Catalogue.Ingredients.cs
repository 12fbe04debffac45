using UnityEngine;

public static partial class Catalogue
{
    static partial void RegisterIngredientParts()
    {
        foreach (string bowl in new[] { "MixingBowl", "ChocolateBowl", "Saucepan", "SaucerPan", "SquarePan", "Blender", "Glass" })
        {
            PrefabBuilder.Register<Bowl>(SCENE + "Bowl/" + bowl, AddBowlApplianceParts);
        }
        PrefabBuilder.Register<FruitPopMold>(SCENE + "Bowl/FruitPopMold", AddBowlApplianceParts);
    }
}
