using UnityEngine;

public static partial class Catalogue
{
    static partial void RegisterApplianceParts()
    {
        PrefabBuilder.Register<CakePop>(SCENE + "Dessert/CakePop", pop => StickAnchor(pop.m_StickAnchor));
        PrefabBuilder.Register<CakePopZoomIn>(SCENE + "Dessert/CakePopZoomIn");
        PrefabBuilder.Register<CakePopBouquet>(SCENE + "Dessert/CakePopBouquet");
        PrefabBuilder.Register<Dessert>(SCENE + "Dessert/CandyApple");
        PrefabBuilder.Register<FruitPop>(SCENE + "Dessert/FruitPop");
    }
}
