using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Bowls, ingredient objects, special ingredients, mixing tools, knives, the cuttable and droppable
/// fruits, and the trays and scene setups of the ingredient, mixing and cutting step views.
/// </summary>
public static partial class Catalogue
{
    public static readonly string[] FRUITS = { "Strawberry", "Banana", "Blueberry", "Raspberry", "Cherry", "Pineapple" };
    public static readonly string[] STICKS = { "StickPink", "StickBlue", "StickGreen" };

    static partial void RegisterIngredientParts()
    {
        Bowl<Bowl>("MixingBowl", typeof(ScalableMixture), "CakeMix");
        Bowl<Bowl>("Saucepan", typeof(ScalableMixture), "Sugar");
        Bowl<Bowl>("SaucerPan", typeof(SaucerPanMixtureCrispySquare), "Cereal");
        Bowl<Bowl>("Blender", typeof(ScalableMixture));
        Bowl<Bowl>("ChocolateBowl", null);
        Bowl<Bowl>("SquarePan", null);
        Bowl<Bowl>("Glass", null);
        Bowl<FruitPopMold>("FruitPopMold", null);

        foreach (string name in new[] { "CakeMix", "Milk", "Sugar", "CornSyrup", "Cereal", "Spinach" })
        {
            Ingredient<TiltableIngredientObject>(name, null);
        }
        foreach (string name in new[] { "RedFoodColoring", "Chia", "Flax", "Hazelnut", "Honey", "PeanutButter", "WhiteChocolate", "MilkChocolate", "DarkChocolate" })
        {
            Ingredient<UnitTiltableIngredientObject>(name, null);
        }
        foreach (string name in new[] { "OrangeJuice", "AppleJuice", "Yogurt" })
        {
            Ingredient<JuiceIngredientObject>(name, null);
        }
        Ingredient<TappableIngredientObject>("Egg", egg => egg.m_NumberOfTap = 2);
        Ingredient<TappableIngredientObject>("RedApple", apple => apple.m_NumberOfTap = 1);
        Ingredient<TappableIngredientObject>("GreenApple", apple => apple.m_NumberOfTap = 1);
        foreach (string name in new[] { "Butter", "Marshmallow" })
        {
            Ingredient<MeltingTiltableIngredientObject>(name, melting =>
            {
                melting.m_FallingAnimationName = "Fall";
                melting.m_FallingAnimation.AddClip("Fall", 1f);
            });
            PrefabBuilder.Register<MeltingSpecialIngredient>(SCENE + "SpecialIngredient/" + name);
        }
        PrefabBuilder.Register<TiltHint>(SCENE + "Hints/TiltHint", hint => PrefabBuilder.MakeSolid(hint.gameObject));
        foreach (string stick in STICKS)
        {
            Resources.Register(SCENE + "Stick/" + stick, () =>
            {
                GameObject item = new GameObject(stick);
                PrefabBuilder.MakeSolid(PrefabBuilder.Build(typeof(BudgeSprite), "Sprite", item.transform).gameObject, 20f);
                return item;
            });
        }
        foreach (string fruit in FRUITS)
        {
            PrefabBuilder.Register<SlicingSequence>(SCENE + "IngredientObject/Cuttable/" + fruit, cuttable => PrefabBuilder.MakeSolid(cuttable.gameObject, 100f));
            PrefabBuilder.Register<DroppableIngredient>(SCENE + "IngredientObject/Droppable/" + fruit, droppable => droppable.m_ParticleSystems[0].transform.localPosition = Vector3.zero);
        }

        // The mixing tools: dragged around the bowl by a wide touch zone, their hint beside them.
        foreach (string name in new[] { "Whisk", "WoodenSpoon", "BlenderMotor" })
        {
            PrefabBuilder.Register(name == "BlenderMotor" ? typeof(AutomaticMixingTool) : typeof(MixingTool), SCENE + "ApplianceTool/" + name, c =>
            {
                MixingTool tool = (MixingTool)c;
                OwnTouchable(tool, ref tool.m_TouchableObject, 200f);
                tool.m_FadingStartAnchor.localPosition = new Vector3(0f, 40f, 0f);
                tool.m_HintAnimation.transform.localPosition = new Vector3(80f, 0f, 0f);
            });
        }
        // The knives, moved by the step rather than dragged, and their buttons.
        foreach (string name in new[] { "RegularKnife", "FineKnife" })
        {
            PrefabBuilder.Register(name == "FineKnife" ? typeof(FineKnife) : typeof(RegularKnife), SCENE + "ApplianceTool/" + name, c =>
            {
                CuttingTool knife = (CuttingTool)c;
                OwnTouchable(knife, ref knife.m_TouchableObject, 80f);
                knife.m_TouchableObject.IsDraggable = false;
                if (knife is RegularKnife)
                {
                    ((RegularKnife)knife).m_Displacement = new Vector3(10f, 0f, 0f);
                }
            });
            PrefabBuilder.Register<ApplianceButton>(SCENE + "ApplianceButton/" + name, button => PrefabBuilder.MakeSolid(button.gameObject, 100f));
        }

        View<MixingStepView>("MixingStepView", view =>
        {
            view.m_SceneSetups = Setups(view.m_SceneSetups, 3, setup =>
            {
                setup.m_BowlAnchor.position = new Vector3(0f, -50f, 0f);
                setup.m_MixToolStartAnchor.position = new Vector3(-350f, 150f, 0f);
            });
            view.GetComponent<MixingStepListener>().m_LoopSFXLoop = Resources.Load("Audio/SFX/MixingLoop", typeof(AudioClip)) as AudioClip;
        });
        View<AddToAnchorsStepView>("AddToAnchorsStepView", view =>
        {
            view.m_ContainerAnchor.position = Vector3.zero;
            Tray(view, STICKS);
        });
        View<ChooseIngredientStepView>("ChooseIngredientStepView", view => view.m_SceneSetups = Setups(view.m_SceneSetups, 1, setup =>
        {
            setup.m_BowlAnchor.position = new Vector3(200f, -50f, 0f);
            setup.m_IngredientAnchors[0].position = new Vector3(-350f, -150f, 0f);
            Transform anchor = new GameObject("IngredientAnchor1").transform;
            anchor.parent = setup.transform;
            anchor.position = new Vector3(-150f, -150f, 0f);
            setup.m_IngredientAnchors.Add(anchor);
        }));
        View<AddIngredientsStepView>("AddIngredientsStepView", view => view.m_SceneSetups = Setups(view.m_SceneSetups, 2, AddLayout));
        View<AddDynamicIngredientsStepView<AddDynamicIngredientsRecipeStep>>("AddDynamicIngredientsStepView", view => DynamicView(view, view.m_SceneSetups));
        View<SmoothieDynamicIngredientsStepView>("SmoothieDynamicIngredientsStepView", view => DynamicView(view, view.m_SceneSetups));
        View<FruitPopIngredientCuttingStepView>("FruitPopIngredientCuttingStepView", view => CuttingView(view, view.m_SceneSetups));
        View<IngredientCuttingStepView>("IngredientCuttingStepView", view => CuttingView(view, view.m_SceneSetups));
    }

    /// <summary>
    /// A bowl: its collider is the zone ingredients are dragged into, the add anchor above it, its
    /// content shown by a content controller and, for a bowl that is stirred, a mixture (the listed
    /// ingredients are powders, the vortices hidden until stirred) and its mixing tool controller.
    /// </summary>
    private static void Bowl<T>(string name, Type mixture, params string[] powders) where T : Bowl
    {
        PrefabBuilder.Register<T>(SCENE + "Bowl/" + name, bowl =>
        {
            PrefabBuilder.MakeSolid(bowl.gameObject, 200f);
            BowlContentController content = name == "Blender" ? bowl.gameObject.AddComponent<BlenderContentController>() : bowl.gameObject.AddComponent<BowlContentController>();
            Set(content, "m_PowderIngredients", new List<string>(powders));
            if (mixture != null)
            {
                foreach (Volume volume in PrefabBuilder.Build(mixture, "Mixture", bowl.transform).GetComponentsInChildren<Volume>())
                {
                    volume.m_Volume.gameObject.AddComponent<MeshRenderer>().size = new Vector3(160f, 160f, 1f);
                    volume.m_Volume.gameObject.AddComponent<MixtureLayer>();
                }
                foreach (MixtureLayer layer in bowl.GetComponentsInChildren<MixtureLayer>())
                {
                    layer.renderer.enabled = !layer.name.EndsWith("Vortex");
                }
                bowl.gameObject.AddComponent<MixingToolController>();
            }
            foreach (Transform part in bowl.GetComponentsInChildren<Transform>(true))
            {
                part.localPosition = Vector3.zero;
            }
            bowl.m_AddIngredientAnchor.localPosition = new Vector3(0f, 150f, 0f);
            AddBowlApplianceParts(bowl);
        });
    }

    /// <summary>
    /// An ingredient object; a tiltable one is dragged alone, as pouring follows the device's tilt.
    /// </summary>
    private static void Ingredient<T>(string name, Action<T> configure) where T : IngredientObject
    {
        PrefabBuilder.Register<T>(SCENE + "IngredientObject/" + name, ingredient =>
        {
            OwnTouchable(ingredient, ref ingredient.m_TouchableObject, 80f);
            Set(ingredient.m_TouchableObject, "m_IsUniqueSelectableObject", ingredient is TiltableIngredientObject);
            if (configure != null)
            {
                configure(ingredient);
            }
        });
    }

    /// <summary>
    /// Puts the touchable on the item's own object, so a drag moves the item, in place of the wired
    /// child; the item's parts are gathered on it and only its own collider is touched.
    /// </summary>
    private static void OwnTouchable(Component item, ref TouchableObject touchable, float size)
    {
        touchable.gameObject.SetActive(false);
        foreach (Collider collider in item.GetComponentsInChildren<Collider>(true))
        {
            collider.enabled = false;
        }
        foreach (Transform part in item.GetComponentsInChildren<Transform>(true))
        {
            part.localPosition = Vector3.zero;
        }
        touchable = item.gameObject.AddComponent<TouchableObject>();
        PrefabBuilder.MakeSolid(item.gameObject, size);
    }

    private static void AddLayout(AddIngredientsSceneSetup setup)
    {
        setup.m_IngredientAnchor.position = new Vector3(-250f, -150f, 0f);
        setup.m_BowlAnchor.position = new Vector3(200f, -50f, 0f);
        setup.m_SlideBowlInOut = true;
    }

    /// <summary>
    /// An add step whose ingredients are picked from its tray.
    /// </summary>
    private static void DynamicView(Component view, AddIngredientsSceneSetup[] setups)
    {
        AddLayout(setups[0]);
        Tray(view);
    }

    /// <summary>
    /// A cutting view: the fruits in its tray, the board in the middle, the knife beside it, the bowl
    /// where the board was.
    /// </summary>
    private static void CuttingView(Component view, IngredientCuttingSceneSetup[] setups)
    {
        IngredientCuttingSceneSetup setup = setups[0];
        setup.m_CuttingBoardAnchor.position = setup.m_IngredientAnchor.position = setup.m_BowlAnchor.position = new Vector3(0f, -50f, 0f);
        setup.m_ToolAnchor.position = new Vector3(250f, -50f, 0f);
        PrefabBuilder.MakeSolid(setup.m_CuttingBoard.gameObject, 200f);
        Tray(view, FRUITS);
        view.GetComponent<IngredientCuttingStepListener>().m_FruitDropClip = Resources.Load("Audio/SFX/FruitDrop", typeof(AudioClip)) as AudioClip;
    }

    /// <summary>
    /// A view's tray at the top of the screen, holding the given items (each with its touchable).
    /// </summary>
    private static void Tray(Component view, params string[] items)
    {
        Component tray = PrefabBuilder.Build(typeof(TrayController), "Tray", view.transform);
        tray.transform.position = new Vector3(-300f, 300f, 0f);
        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = new GameObject(items[i]);
            item.transform.parent = tray.transform;
            item.transform.localPosition = new Vector3(i * 120f, 0f, 0f);
            PrefabBuilder.MakeSolid(item, 100f);
            item.AddComponent<TouchableObject>();
            item.AddComponent<ItemContainer>().m_ItemId = items[i];
        }
    }

    private static void View<T>(string name, Action<T> configure) where T : Component
    {
        RegisterStepView(name, view => configure((T)view));
    }

    /// <summary>
    /// A view's scene setups, one for each scene setup index the recipes use, laid out alike.
    /// </summary>
    private static T[] Setups<T>(T[] wired, int count, Action<T> layout) where T : Component
    {
        T[] setups = new T[count];
        for (int i = 0; i < count; i++)
        {
            setups[i] = i == 0 ? wired[0] : (T)PrefabBuilder.Build(typeof(T), "SceneSetup" + i, wired[0].transform.parent);
            layout(setups[i]);
        }
        return setups;
    }

    /// <summary>
    /// Sets a serialized field that is not public, declared by T.
    /// </summary>
    private static void Set<T>(T target, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
