/*
 * Drives appliance and action recipe steps through scripted input: baking, freezing, dipping,
 * assembling, pouring and drinking. It then checks the scene's state, logged events and which step
 * the recipe moves on to. Most cases reach a step either through GameTest's StartAtStep or through
 * Open. Open starts the scene, loads the recipe, advances it, lets a callback alter the current
 * step or its items, runs four seconds and finds the open view. Many checks read values right
 * after a hold, stroke or wait of a set length, so changing an appliance's speed or a step's
 * timing moves their expected numbers.
 */
using UnityEngine;
using Xunit;

public class ApplianceStepTests : GameTest
{
    /// <summary>
    /// Opens a step of a recipe once prepare has adjusted it (its appliance, its items).
    /// </summary>
    private static T Open<T>(string recipe, int step, System.Action<RecipeStep> prepare) where T : View
    {
        GameScene.Start();
        RecipeManager.Instance.LoadRecipe(recipe);
        // GoToNextStep is called step times from the first step, so step counts from zero;
        // CakePops step 2 is the bake step, as OverheatingFails checks.
        for (int i = 0; i < step; i++)
        {
            RecipeManager.Instance.GoToNextStep();
        }
        // prepare runs once the step is current but before Run(4f) plays any frames, so its
        // changes are in place for whatever those frames set up.
        prepare(RecipeManager.Instance.GetCurrentRecipeStep());
        Run(4f);
        // Gives null rather than throwing when no view of type T is open, since casting null to a
        // class succeeds.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    private static float Meter(Oven oven)
    {
        // The meter fill as a fraction: the shader's _PositionTop height above m_MeterBottom, over
        // the bottom-to-top span; with bottom 0, top 4 and _PositionTop 1 it reads 0.25.
        return (oven.m_FrontRenderer.material.GetFloat("_PositionTop") - oven.m_MeterBottom.position.y) / (oven.m_MeterTop.position.y - oven.m_MeterBottom.position.y);
    }

    private static T Item<T>(string id) where T : RecipeItem
    {
        // Throws InvalidCastException when the item with that id is not a T.
        return (T)RecipeManager.Instance.GetRecipeItem(id);
    }

    [Fact]
    public void ReleasingTheOvenInsideTheWindowBakesTheDessertScaledToTheOven()
    {
        BakeStepView view = (BakeStepView)StartAtStep("CakePops", 2);

        // The pop's dragging zone (250) is wider than 90% of the oven's space (200).
        Assert.Equal(0.72f, Item<CakePop>("CakePop").transform.localScale.x, 3);
        // The pop is reparented under the selected oven's dessert anchor.
        Assert.Same(view.SelectedOven.m_DessertAnchor, Item<CakePop>("CakePop").transform.parent);

        // A 2.4 s hold is meant to land inside the baking window, short of the 3.2 s hold that
        // overheats below.
        InputScript.Run("hold Tool 2.4");
        Assert.True(Logged("Checkmark"));
        Assert.True(Logged("VO: General/Reactions/SSCSS_React_Reaction02"));
        // Three seconds lets the view close and the recipe reach the anchors step.
        InputScript.Run("wait 3");
        Assert.True(Logged("View closed: BakeStepView"));
        Assert.IsType<AddToAnchorsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void ADessertNarrowerButTallerThanTheOvenIsScaledToItsHeight()
    {
        // The zone is resized in prepare, before the frames run, so height (400) rather than width
        // (100) limits the pop's scale.
        Open<BakeStepView>("CakePops", 2, s => ((BoxCollider)Item<CakePop>("CakePop").transform.Find("DraggingZone").collider).size = new Vector3(100f, 400f, 1f));

        // 90% of the oven's space (200) over the zone's height (400).
        Assert.Equal(0.45f, Item<CakePop>("CakePop").transform.localScale.x, 3);
    }

    [Theory]
    [InlineData("Oven", 0.25f)]
    [InlineData("ImprovedOven", 0.45f)]
    public void TheMeterFillsAtTheOvensSpeedAndCoolsTwiceAsFastBelowTheWindow(string oven, float speed)
    {
        // Replacing Appliances[0] in prepare picks the oven; speed is the fill per second of hold
        // the case expects.
        BakeStepView view = Open<BakeStepView>("CakePops", 2, s => s.Appliances[0] = oven);

        InputScript.Run("hold Tool 1");
        float held = Meter(view.SelectedOven);
        // One second of holding should read about speed: for Oven, 0.25 within 0.2125 to 0.275.
        Assert.InRange(held, speed * 0.85f, speed * 1.1f);
        InputScript.Run("wait 0.25");
        // A 0.25 s release at twice the fill speed drops the meter by about speed * 0.5, 0.125 for
        // Oven.
        Assert.InRange(held - Meter(view.SelectedOven), speed * 0.45f, speed * 0.55f);
        InputScript.Run("wait 1");

        // Another second cools it fully with no success, and the tool stays usable.
        Assert.Equal(0f, Meter(view.SelectedOven));
        Assert.False(Logged("Checkmark"));
        Assert.True(view.SelectedOven.m_Tool.m_IsEnabled);
    }

    [Fact]
    public void OverheatingFailsFlashesAndResetsTheOven()
    {
        BakeStepView view = (BakeStepView)StartAtStep("CakePops", 2);

        // A 3.2 s hold overheats: failure is logged at once and the tool is disabled.
        InputScript.Run("hold Tool 3.2");
        Assert.True(Logged("SFX: FailSFX"));
        Assert.False(view.SelectedOven.m_Tool.m_IsEnabled);
        // 1.5 s later the oven has flashed, emptied and re-enabled its tool, and the recipe is
        // still on the bake step.
        InputScript.Run("wait 1.5");

        Assert.True(Logged("Flash"));
        Assert.Equal(0f, Meter(view.SelectedOven));
        Assert.True(view.SelectedOven.m_Tool.m_IsEnabled);
        Assert.IsType<BakeRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Theory]
    [InlineData("FreezerRustic", 0.25f, false)]
    [InlineData("ImprovedFreezerRustic", 0.45f, false)]
    [InlineData("CustomBasicFreezer", 0.25f, true)]
    [InlineData("CustomBlasterFreezer", 0.45f, true)]
    public void EachFreezerFreezesTheMoldAfterAFailedTry(string freezer, float speed, bool tellsTheListener)
    {
        FreezeRusticStepView view = Open<FreezeRusticStepView>("FruitPops", 4, s => s.Appliances[0] = freezer);
        // The step must build the freezer class whose name is in Appliances[0].
        Assert.Equal(freezer, view.SelectedOven.GetType().Name);

        // A stroke of 0.9 / speed seconds (3.6 s at 0.25) is the failed try; the 0.6 / speed one
        // (2.4 s) then succeeds.
        InputScript.Stroke(InputScript.At("Tool"), InputScript.At("Tool"), 0.9f / speed);
        InputScript.Run("wait 2");
        // Only the custom freezers log the fail voice-over and, later, the success sound.
        Assert.Equal(tellsTheListener, Logged("VO: FruitPops/SSCSS_FreezerFail"));
        InputScript.Stroke(InputScript.At("Tool"), InputScript.At("Tool"), 0.6f / speed);
        InputScript.Run("wait 3");

        Assert.Equal(tellsTheListener, Logged("SFX: FreezerSuccess"));
        Assert.True(Logged("Checkmark"));
        Assert.IsType<PayoffRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Theory]
    [InlineData("CakePops", typeof(CakePop))]
    [InlineData("CandyApple", typeof(DippingTool))]
    public void DraggingIntoTheBowlDipsAndFinishesTheStep(string recipe, System.Type dippable)
    {
        // Step 4 is the dipping step in both recipes; the dippable is the pop for CakePops and the
        // dipping tool for CandyApple.
        StartAtStep(recipe, 4);
        IDippable dipped = (IDippable)Object.FindObjectOfType(dippable);

        InputScript.Run("drag DraggingZone DippingZone\nwait 1");

        Assert.True(dipped.IsDipped());
        if (dipped is CakePop)
        {
            // Only a cake pop has a chocolate dip, tinted with the melted chocolate ingredient's
            // tint.
            Assert.Equal(RecipeManager.Instance.Ingredients["MeltedChocolate"].Tint, ((CakePop)dipped).m_ChocolateDip.renderer.material.GetColor("_BaseColor"));
        }
        InputScript.Run("wait 3");
        Assert.True(Logged("View closed: DippingStepView"));
    }

    [Fact]
    public void TheCakePopsDipAndStickReachTheZoomedInPopAndTheBouquetShown()
    {
        // A one-sprite atlas stands for the stick, so the bouquet's reuse of it can be checked by
        // reference.
        BudgeSpriteAtlasData sticks = new BudgeSpriteAtlasData();
        sticks.SpriteDataList.Add(new BudgeSpriteData { name = "PinkStick" });
        Open<AssemblingStepView>("CakePops", 6, s =>
        {
            // prepare sets up what earlier steps would leave: a red dip and a stick with a sprite
            // on the pop's anchor; then it calls Copy on the zoom-in pop.
            Item<CakePop>("CakePop").RevealDippingLayer(Color.red);
            GameObject stick = new GameObject("Stick");
            new GameObject("Sprite").AddComponent<BudgeSprite>().SwitchCollectionAndSprite(sticks, 0);
            GameObject.Find("Sprite").transform.parent = stick.transform;
            Item<CakePop>("CakePop").m_StickAnchor.SetItem("Stick", stick);
            Item<CakePopZoomIn>("CakePopZoomIn").Copy();
        });

        CakePopBouquet bouquet = Item<CakePopBouquet>("CakePopBouquet");
        Assert.Equal(Color.red, bouquet.m_ChocolateDips[0].renderer.material.GetColor("_BaseColor"));
        // The outline is the dip colour darkened by 0.2.
        Assert.Equal(Color.red.Darken(0.2f), bouquet.m_ChocolateDips[0].renderer.material.GetColor("_OutlineColor"));
        Assert.Same(sticks, bouquet.m_StickAnchors[0].AtlasData);
        Assert.Equal(Color.red, bouquet.DessertColors[0]);
    }

    [Fact]
    public void TheFruitPopTakesTheMoldsFruitLayersAndJuiceColours()
    {
        // Only the recipe is loaded, not the scene; each of the first three steps gets one unit of
        // its fruit, then two juices go into the mold.
        RecipeManager.Instance.LoadRecipe("FruitPops");
        string[] fruits = { "Banana", "Cherry", "Banana" };
        for (int i = 0; i < fruits.Length; i++)
        {
            ((FruitPopIngredientCuttingRecipeStep)RecipeManager.Instance.Recipe.GetRecipeStep(i)).AddIngredientsForStep(fruits[i], 1f, BakingEnums.eIngredientUnit.UNIT);
        }
        Item<FruitPopMold>("FruitPopMold").OnAddIngredient("OrangeJuice");
        Item<FruitPopMold>("FruitPopMold").OnAddIngredient("AppleJuice");
        FruitPop pop = Item<FruitPop>("FruitPop");

        pop.Copy();

        // The layer names follow the fruits in step order, duplicates kept.
        Assert.Equal(new[] { "FruitPopLayer_Banana", "FruitPopLayer_Cherry", "FruitPopLayer_Banana" }, pop.m_FruitLayers.ConvertAll(layer => layer.AtlasData.name));
        Color apple = RecipeManager.Instance.Ingredients["AppleJuice"].Tint;
        // Layer index 1 holds the second juice added, apple.
        Assert.Equal(apple, pop.m_LiquidBackLayers[1].renderer.material.GetColor("_BaseColor"));
        Assert.Equal(3, pop.DessertColors.Count);
    }

    [Fact]
    public void SwipingTheTopLayerDownAssemblesTheBouquet()
    {
        AssemblingStepView view = (AssemblingStepView)StartAtStep("CakePops", 6);
        AssembleController assemble = Item<Dessert>("CakePopBouquet").AssembleController;
        // The hint stays up until the layer is assembled.
        Assert.True(view.m_Hint.gameObject.activeSelf);

        // Swiping up first parks the top layer on the separated anchor; only the following down
        // swipe assembles it.
        InputScript.Run("swipe TopLayer up\nwait 1");
        Assert.Equal(assemble.m_TopLayerSeparatedAnchor.transform.localPosition, assemble.m_TopLayer.transform.localPosition);
        InputScript.Run("swipe TopLayer down\nwait 1");

        Assert.False(view.m_Hint.gameObject.activeSelf);
        Assert.Equal(assemble.m_TopLayerAssembledAnchor.transform.localPosition, assemble.m_TopLayer.transform.localPosition);
        InputScript.Run("wait 2");
        Assert.IsType<PayoffRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void TheTransferPoursTheSaucerPanIntoTheSquarePanWhoseLevelFollowsThePour()
    {
        StartAtStep("CrispySquares", 5);
        Item<Bowl>("SaucerPan").AddIngredient("Cereal", 6f, false);
        DynamicLiquidMixture from = Item<Bowl>("SaucerPan").GetComponent<BowlTransferController>().m_MixtureController;
        DynamicLiquidMixture to = Item<Bowl>("SquarePan").GetComponent<BowlTransferController>().m_MixtureController;
        Assert.Equal(0f, to.m_FullRatio);

        InputScript.Run("tap TransferButton\nwait 1.5");
        // The recipe fills the pan from 0 to 0.8 as the saucer pan empties.
        Assert.InRange(from.CurrentMixtureRatio, 0.2f, 0.8f);
        // The pan level mirrors the pour: a saucer at 0.5 gives 0.8 * 0.5 = 0.4, to four decimals.
        Assert.Equal(0.8f * (1f - from.CurrentMixtureRatio), to.m_FullRatio, 4);
        InputScript.Run("wait 2");

        // Two more seconds finish the pour: saucer empty, pan at 0.8, cereal moved across.
        Assert.Equal(0f, from.CurrentMixtureRatio);
        Assert.Equal(0.8f, to.m_FullRatio);
        Assert.True(Item<Bowl>("SquarePan").ContainsIngredient("Cereal"));
        InputScript.Run("wait 2");
        Assert.IsType<PayoffRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void TheSmoothieTransferClipsTheBlendersMasksAndPoursIntoTheGlass()
    {
        StartAtStep("Smoothie", 3);
        WorldSpaceMask mask = Item<Bowl>("Blender").GetComponentInChildren<WorldSpaceMask>();
        // The mask is off before the transfer and uses the liquid clip shader.
        Assert.False(mask.enabled);
        Assert.Equal("Landano Studios/Liquid Clip Height", mask.renderer.material.shader.name);
        DynamicLiquidMixture glass = Item<Bowl>("Glass").GetComponentInChildren<DynamicLiquidMixture>();

        InputScript.Run("tap TransferButton\nwait 5");

        // The glass ends 0.9 full and the recipe moves on to icing.
        Assert.Equal(0.9f, glass.m_FullRatio);
        Assert.IsType<IcingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void HoldingTheGlassDrinksItUntilEmpty()
    {
        StartAtStep("Smoothie", 5);
        DynamicLiquidMixture drink = Item<Bowl>("Glass").GetComponentInChildren<DynamicLiquidMixture>();

        // Two seconds of holding plays the drinking loop and leaves the glass between 0.4 and 0.55
        // full.
        InputScript.Run("hold Glass 2\nwait 1");
        Assert.True(Logged("SFX loop: DrinkingLoopSFX"));
        Assert.InRange(drink.CurrentMixtureRatio, 0.4f, 0.55f);
        // A further 2.5 s hold empties it and moves on to the payoff.
        InputScript.Run("hold Glass 2.5\nwait 2");

        Assert.Equal(0f, drink.CurrentMixtureRatio);
        Assert.IsType<PayoffRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }
}
