/*
 * Sets up the appliance steps: the desserts that are baked, dipped or assembled, the ovens and
 * freezers, the dipping tools and the step views. Each one is handed to PrefabBuilder.Register as
 * a path and a callback that adjusts the component built there, and SCENE or VIEWS prefixes every
 * path. Step views go through RegisterStepView, which looks their types up in STEP_VIEWS and adds
 * the listener types before the callback runs. AddBowlApplianceParts is called by the ingredients
 * part's bowl registration after the bowl's own parts are laid out, and chooses by bowl name a
 * dipping zone or a liquid with its transfer controller.
 */
using System;
using System.Reflection;
using UnityEngine;

public static partial class Catalogue
{
    /// <summary>The ovens and freezers a bake or freeze step may name.</summary>
    private static readonly Type[] OVENS = { typeof(Oven), typeof(ImprovedOven), typeof(FreezerRustic), typeof(ImprovedFreezerRustic), typeof(CustomBasicFreezer), typeof(CustomBlasterFreezer) };

    static partial void RegisterApplianceParts()
    {
        PrefabBuilder.Register<CakePop>(SCENE + "Dessert/CakePop", pop =>
        {
            // The stick anchor's type is a non-public field, so it is set by reflection; if
            // RecipeItemAnchor declares no such instance field, GetField returns null and the
            // SetValue call throws.
            typeof(RecipeItemAnchor).GetField("m_AnchorType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pop.m_StickAnchor, "StickAnchor");
            // The cake ball is what rises while the pop bakes in its mold.
            pop.gameObject.AddComponent<MoldInOven>().m_RisingContent = pop.m_CakeBall.transform;
            Dippable(pop);
        });
        PrefabBuilder.Register<CakePopZoomIn>(SCENE + "Dessert/CakePopZoomIn", pop => CopyFrom(pop, "CakePop"));
        PrefabBuilder.Register<CakePopBouquet>(SCENE + "Dessert/CakePopBouquet", bouquet =>
        {
            // The bouquet takes its look from the zoom-in pop, whose sprinkle renderer the
            // painting part swaps for its icing canvas, so the copy shows what was painted.
            CopyFrom(bouquet, "CakePopZoomIn");
            AssembleController assemble = (AssembleController)PrefabBuilder.Build(typeof(AssembleController), "Assemble", bouquet.transform);
            // The top layer waits 150 above the bouquet and is assembled onto the origin; it
            // starts at the separated anchor.
            assemble.m_TopLayerSeparatedAnchor.transform.position = new Vector3(0f, 150f, 0f);
            assemble.m_TopLayerAssembledAnchor.transform.position = Vector3.zero;
            GameObject top = assemble.m_TopLayer;
            top.transform.position = assemble.m_TopLayerSeparatedAnchor.transform.position;
            PrefabBuilder.MakeSolid(top);
            TouchableObject touchable = top.AddComponent<TouchableObject>();
            // The top is touched, not dragged, and the Assemblable is given that same touchable.
            touchable.IsDraggable = false;
            top.AddComponent<Assemblable>().m_touchableObject = touchable;
        });
        PrefabBuilder.Register<Dessert>(SCENE + "Dessert/CandyApple");
        PrefabBuilder.Register<FruitPop>(SCENE + "Dessert/FruitPop", pop =>
        {
            CopyFrom(pop, "FruitPopMold");
            // Adds two layers to each of the fruit, front liquid and back liquid lists, which
            // makes three with the wired one. Names come from the first layer, so a first layer
            // named L gives L1 and then L2. layers[0] stays the wired one because Add appends.
            for (int i = 1; i < 3; i++)
            {
                foreach (System.Collections.Generic.List<BudgeSprite> layers in new[] { pop.m_FruitLayers, pop.m_LiquidFrontLayers, pop.m_LiquidBackLayers })
                {
                    BudgeSprite layer = (BudgeSprite)PrefabBuilder.Build(typeof(BudgeSprite), layers[0].name + i, pop.transform);
                    PrefabBuilder.MakeSolid(layer.gameObject);
                    layers.Add(layer);
                }
            }
        });
        // Registers a built atlas for each fruit's pop layer, with a single sprite named like the
        // atlas; for Strawberry the path ends in
        // FruitPopLayer_Strawberry/FruitPopLayer_StrawberryData.
        foreach (string fruit in new[] { "Strawberry", "Banana", "Blueberry", "Raspberry", "Cherry", "Pineapple" })
        {
            string layer = "FruitPopLayer_" + fruit;
            // layer is declared inside the loop body, so each callback captures its own name
            // rather than the last one.
            Resources.Register("SpriteCollections/Ingredients/FruitPopLayers/" + fruit + "/" + layer + "/" + layer + "Data", () =>
            {
                BudgeSpriteAtlasData atlas = new BudgeSpriteAtlasData();
                atlas.name = layer;
                atlas.SpriteDataList.Add(new BudgeSpriteData { name = layer });
                return atlas;
            });
        }

        // Every oven and freezer is registered under its type's name and gets the same layout; the
        // cast in the callback needs each listed type to be an Oven.
        foreach (Type oven in OVENS)
        {
            PrefabBuilder.Register(oven, SCENE + "ApplianceTool/" + oven.Name, c => BuildOven((Oven)c));
        }
        // Both dipping tools get the same dragging zone and dipping controller as the cake pop.
        PrefabBuilder.Register<DippingTool>(SCENE + "ApplianceTool/CandyAppleStick", Dippable);
        PrefabBuilder.Register<CakePopSpoon>(SCENE + "ApplianceTool/CakePopSpoon", Dippable);

        // RegisterStepView adds the view's listeners before the callback runs, so callbacks such
        // as the freezer's below can fetch a listener with GetComponent.
        RegisterStepView("BakeStepView", c => RemoveOven((BakeStepView)c));
        RegisterStepView("FreezeRusticStepView", c =>
        {
            RemoveOven((FreezeRusticStepView)c);
            c.GetComponent<FreezeStepListener>().m_SuccessClip = Resources.Load("FreezerSuccess", typeof(AudioClip)) as AudioClip;
        });
        RegisterStepView("DippingStepView", c =>
        {
            DippingSceneSetup setup = c.GetComponentInChildren<DippingSceneSetup>();
            // The dessert and the appliance share one point up on the left, with the bowl down on
            // the right; both scene setup entries are the same object, so either index gets this
            // layout.
            setup.m_DessertAnchor.position = setup.m_ApplianceAnchor.position = new Vector3(-250f, 150f, 0f);
            setup.m_BowlAnchor.position = new Vector3(150f, -50f, 0f);
            ((DippingStepView)c).m_SceneSetups = new[] { setup, setup };
        });
        RegisterStepView("AssemblingStepView", c => c.GetComponentInChildren<AssembleSceneSetup>().m_DessertAnchor.position = Vector3.zero);
        // Both transfer views pour from a bowl on the left into one on the right, 50 lower.
        foreach (string transfer in new[] { "BowlTransferStepView", "SmoothieTransferStepView" })
        {
            RegisterStepView(transfer, c =>
            {
                BowlTransferSceneSetup setup = c.GetComponentInChildren<BowlTransferSceneSetup>();
                setup.m_BowlFromAnchor.position = new Vector3(-200f, 0f, 0f);
                setup.m_BowlToAnchor.position = new Vector3(200f, -50f, 0f);
            });
        }
        RegisterStepView("DrinkStepView", c =>
        {
            // The drink is touched where it stands.
            ((DrinkStepView)c).m_DessertAnchor.position = Vector3.zero;
            PrefabBuilder.MakeSolid(((DrinkStepView)c).m_DessertAnchor.gameObject, 150f);
        });
    }

    /// <summary>
    /// The parts the appliance steps need on a bowl of the recipes: a dipping zone, a liquid, a transfer
    /// controller. The bowl registration calls it last.
    /// </summary>
    public static void AddBowlApplianceParts(Bowl bowl)
    {
        // liquid stays null only on the paths that return before it is used.
        Type liquid = null;
        switch (bowl.name)
        {
            // Dipping bowls get only a 150 dipping zone and return before the liquid, so they get
            // no mixture, mask or transfer controller.
            case "ChocolateBowl":
            case "Saucepan":
                Zone(bowl, "DippingZone", 150f);
                return;
            case "FruitPopMold":
                liquid = typeof(FruitPopLiquidMixture);
                break;
            case "Blender":
                liquid = typeof(SmoothieLiquidMixture);
                break;
            case "Glass":
                liquid = typeof(GlassMixture);
                break;
            case "SaucerPan":
            case "SquarePan":
                liquid = typeof(DynamicLiquidMixture);
                break;
            // Any other bowl, such as the mixing bowl, gets nothing from here.
            default:
                return;
        }

        PrefabBuilder.MakeSolid(bowl.gameObject, 150f);
        // The cast needs each type chosen above to be a DynamicLiquidMixture. The level anchors
        // put empty 60 below the centre and full 60 above it, a span of 120.
        DynamicLiquidMixture mixture = (DynamicLiquidMixture)PrefabBuilder.Build(liquid, "Liquid", bowl.transform);
        mixture.m_EmptyLevelAnchor.localPosition = new Vector3(0f, -60f, 0f);
        mixture.m_FullLevelAnchor.localPosition = new Vector3(0f, 60f, 0f);
        // Only the blender's smoothie liquid is masked, and its mask area is the bowl's own
        // renderer.
        if (liquid == typeof(SmoothieLiquidMixture))
        {
            WorldSpaceMask mask = (WorldSpaceMask)PrefabBuilder.Build(typeof(WorldSpaceMask), "Mask", bowl.transform);
            PrefabBuilder.MakeSolid(mask.gameObject, 150f);
            mask.m_MaskArea = bowl.renderer;
        }
        // Every liquid bowl except the fruit pop mold gets a transfer controller driving its
        // mixture: the blender, the glass, the saucer pan and the square pan.
        if (liquid != typeof(FruitPopLiquidMixture))
        {
            BowlTransferController transfer = bowl.gameObject.AddComponent<BowlTransferController>();
            transfer.m_MixtureController = mixture;
            transfer.m_PouringSFX = Resources.Load("PouringSFX", typeof(AudioClip)) as AudioClip;
        }
    }

    /// <summary>
    /// Registers a step view again, with its listeners, adjusted by configure.
    /// </summary>
    private static void RegisterStepView(string name, Action<Component> configure)
    {
        // types[0] is the view's own type, registered at VIEWS plus the name; the rest are added
        // as components on the same object before configure, so configure can reach them with
        // GetComponent.
        Type[] types = STEP_VIEWS[name];
        PrefabBuilder.Register(types[0], VIEWS + name, main =>
        {
            for (int i = 1; i < types.Length; i++)
            {
                main.gameObject.AddComponent(types[i]);
            }
            configure(main);
        });
    }

    /// <summary>
    /// The bake view loads its oven from the recipe: it holds none of its own.
    /// </summary>
    private static void RemoveOven<T>(BakeStepView<T> view) where T : BakeRecipeStep
    {
        // Detaching the wired oven removes it from the view's hierarchy, and nulling the field
        // leaves the view without an oven of its own.
        view.m_SelectedOven.transform.parent = null;
        view.m_SelectedOven = null;
    }

    /// <summary>
    /// An oven or freezer: the dessert space in the middle, the meter along the left, the bellow puffing halfway through its clip.
    /// </summary>
    private static void BuildOven(Oven oven)
    {
        // The dessert sits 100 below the centre of a 200 by 200 dessert space at the origin, and
        // the meter runs 200 tall at x -300, from -100 to 100.
        oven.m_DessertAnchor.position = new Vector3(0f, -100f, 0f);
        oven.m_DessertSpace.transform.position = Vector3.zero;
        ((BoxCollider)oven.m_DessertSpace).size = new Vector3(200f, 200f, 1f);
        oven.m_MeterBottom.position = new Vector3(-300f, -100f, 0f);
        oven.m_MeterTop.position = new Vector3(-300f, 100f, 0f);
        oven.m_BellowAnimation.AddClip("play", 1f);
        // The oven is the listener's observer, and the listener is given the clip name added above
        // with an event time of 0.5 on that one-second clip.
        AnimationEventListener puff = oven.m_BellowAnimation.gameObject.AddComponent<AnimationEventListener>();
        puff.m_Observer = oven;
        puff.m_ClipName = "play";
        puff.m_EventTime = 0.5f;
    }

    /// <summary>
    /// A dippable item: a dragging zone the player grabs, and the controller that dips it.
    /// </summary>
    private static void Dippable(Component item)
    {
        // The controller's dragging zone is the collider on a 250 zone that is a child centred on
        // the item.
        item.gameObject.AddComponent<DippingController>().m_DraggingZone = Zone(item, "DraggingZone", 250f).collider;
    }

    /// <summary>
    /// A touch zone of the given size centred on the item.
    /// </summary>
    private static GameObject Zone(Component item, string name, float size)
    {
        // The zone is parented at the item's centre so it moves with the item; MakeSolid is given
        // its size.
        GameObject zone = new GameObject(name);
        zone.transform.parent = item.transform;
        zone.transform.localPosition = Vector3.zero;
        PrefabBuilder.MakeSolid(zone, size);
        return zone;
    }

    /// <summary>
    /// The recipe item whose look the dessert copies.
    /// </summary>
    private static void CopyFrom(Dessert dessert, string id)
    {
        // The copy source id is non-public on Dessert and is set by reflection; as with the stick
        // anchor, a missing field makes SetValue throw.
        typeof(Dessert).GetField("m_CopyFromID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dessert, id);
    }
}
