/*
 * Tests the steps where ingredients and items go into a bowl, mold or dessert: dragging to a
 * container, tilting to pour, tapping eggs, melting pieces, tray-picked juices and fruits, and
 * anchored sticks. Each test jumps to a step with StartAtStep and drives drags, taps and tilts
 * through InputScript scripts. It then checks the bowl's contents, RecipeManager's totals, the
 * current step's records and the log. BowlOf, All and Step are short lookups into RecipeManager
 * and the scene that the tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class IngredientStepTests : GameTest
{
    private static Bowl BowlOf(string id)
    {
        // The as-cast gives null if that entry is not a Bowl; the ids are the same names the
        // scripts drag to.
        return RecipeManager.Instance.BowlsInRecipe[id] as Bowl;
    }

    private static T[] All<T>() where T : Component
    {
        // Gathers every component of type T found in the scene, cast to T, for counting and
        // Assert.All checks.
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    private static AddIngredientsRecipeStep Step()
    {
        // Null unless the current step is an ingredient step, so it is read while that step is
        // current or after going back to it.
        return RecipeManager.Instance.GetCurrentRecipeStep() as AddIngredientsRecipeStep;
    }

    /// <summary>
    /// CandyApple's first step: drag the green apple to the saucepan and tap it; only that apple
    /// goes in, the recipe counts 1 of it, and the current step is an AddIngredientsRecipeStep.
    /// </summary>
    [Fact]
    public void ThePickedIngredientGoesIntoTheBowlAndTheRecipeAndTheStepFinishes()
    {
        StartAtStep("CandyApple", 0);
        InputScript.Run("drag GreenApple(Clone) Saucepan 1\nwait 1\ntap GreenApple(Clone)\nwait 4");

        Assert.True(BowlOf("Saucepan").ContainsIngredient("GreenApple"));
        Assert.False(BowlOf("Saucepan").ContainsIngredient("RedApple"));
        Assert.Equal(1f, RecipeManager.Instance.RecipeIngredients["GreenApple"].Quantity);
        Assert.IsType<AddIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void DroppedOutsideAnIngredientGoesBackAndInTheBowlEachPoursItsWayUntilTheStepIsDone()
    {
        StartAtStep("CakePops", 0);
        AddIngredientsRecipeStep step = Step();
        Transform milk = GameObject.Find("Milk(Clone)").transform;
        Vector3 idle = milk.position;
        // A half-second stroke to a screen point away from any bowl; after a second the milk is
        // back at its idle position.
        InputScript.Stroke(InputScript.At("Milk(Clone)"), new Vector2(500f, 700f), 0.5f);
        Run(1f);
        Assert.Equal(idle, milk.position);

        // Tilted short of the threshold, nothing pours.
        InputScript.Run("drag CakeMix(Clone) MixingBowl 1\nwait 1\ntilt -0.3 0 0 2");
        Assert.False(Logged("Pouring: CakeMix"));
        // Full tilts of -1 pour the cake mix and then the milk, so the step records them in that
        // order.
        InputScript.Run("tilt -1 0 0 4\nwait 2\ndrag Milk(Clone) MixingBowl 1\nwait 1\ntilt -1 0 0 4\nwait 2");
        Assert.Equal(new[] { "CakeMix", "Milk" }, step.AddedIngredientsForInstruction.Keys);

        // Each egg needs its taps.
        InputScript.Run("drag Egg(Clone) MixingBowl 1\nwait 1\ntap Egg(Clone)\nwait 1");
        Assert.False(BowlOf("MixingBowl").ContainsIngredient("Egg"));
        // The first egg needs a second tap before it goes in; the second egg gets both taps in a
        // row.
        InputScript.Run("tap Egg(Clone)\nwait 2\ndrag Egg(Clone) MixingBowl 1\nwait 1\ntap Egg(Clone)\ntap Egg(Clone)\nwait 3");

        // In record order: 2 of cake mix, 0.5 of milk, 2 eggs; the recipe's egg total matches, and
        // with all four objects used the step moves on to mixing.
        Assert.Equal(new[] { 2f, 0.5f, 2f }, step.AddedIngredientsForInstruction.Values.Select(ingredient => ingredient.Quantity));
        Assert.Equal(2f, RecipeManager.Instance.RecipeIngredients["Egg"].Quantity);
        Assert.IsType<MixingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void UnitIngredientsGiveOneObjectEachAndATiltableBeingDraggedKeepsTheOthersAway()
    {
        StartAtStep("CakePops", 0);
        // Two eggs, each a unit ingredient with an object of its own, make four objects with the
        // cake mix and milk.
        Assert.Equal(2, All<IngredientObject>().Count(ingredient => ingredient.name == "Egg(Clone)"));
        Assert.Equal(4, All<IngredientObject>().Length);

        InputScript.Run("drag CakeMix(Clone) MixingBowl 1\nwait 1");
        // While the cake mix is held over the bowl every other ingredient is untouchable; after it
        // has poured, all are touchable again.
        Assert.All(All<IngredientObject>().Where(ingredient => ingredient.name != "CakeMix(Clone)"), ingredient => Assert.False(ingredient.TouchableObject.IsActive));

        InputScript.Run("tilt -1 0 0 5\nwait 2");
        Assert.All(All<IngredientObject>(), ingredient => Assert.True(ingredient.TouchableObject.IsActive));
    }

    [Fact]
    public void AMeltingIngredientIsAddedOnceItsPiecesFellAndGoingBackTakesItOut()
    {
        // Butter tipped for 0.2 seconds is not yet in the pan; 1.5 seconds later its pieces have
        // fallen and it is there as an unmelted melting ingredient.
        StartAtStep("CrispySquares", 1);
        InputScript.Run("drag Butter(Clone) SaucerPan 1\nwait 1\ntilt -1 0 0 0.2");
        Assert.False(BowlOf("SaucerPan").ContainsIngredient("Butter"));
        Run(1.5f);
        Assert.IsType<MeltingSpecialIngredient>(BowlOf("SaucerPan").BowlContentController.GetLastAddedSpecialIngredient("Butter"));
        Assert.True(BowlOf("SaucerPan").BowlContentController.ContainsMeltingIngredientUnmelt());

        // With marshmallow added too, the step has moved on to mixing after 7 seconds.
        InputScript.Run("wait 1\ndrag Marshmallow(Clone) SaucerPan 1\nwait 1\ntilt -1 0 0 0.2\nwait 7");
        Assert.IsType<MixingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());

        View mixing = Object.FindObjectOfType(typeof(MixingStepView)) as View;
        // Going back is done through the mixing view's focus with the PREVIOUS_STEP navigation
        // key; after 6 seconds the step's records are empty and neither butter nor marshmallow
        // remains in the pan.
        mixing.GainFocus(new Dictionary<string, object> { { "STEP_NAVIGATION_KEY", "PREVIOUS_STEP" } });
        Run(6f);

        Assert.Empty(Step().AddedIngredientsForInstruction);
        Assert.False(BowlOf("SaucerPan").ContainsIngredient("Butter"));
        Assert.Null(BowlOf("SaucerPan").BowlContentController.GetLastAddedSpecialIngredient("Marshmallow"));
    }

    [Fact]
    public void JuicePickedFromTheTrayIsPouredIntoTheMoldAndTheTrayOpensAgain()
    {
        // FruitPops step 3: tapping the tray's juice spawns a clone to pour; afterwards the mold
        // holds just that juice's tint, the clone is gone, and the tray shows the other juices
        // again.
        StartAtStep("FruitPops", 3);
        InputScript.Run("tap OrangeJuice\nwait 2\ndrag OrangeJuice(Clone) FruitPopMold 1\nwait 1\ntilt -1 0 0 5\nwait 3");

        Assert.Equal(new[] { RecipeManager.Instance.Ingredients["OrangeJuice"].Tint }, (BowlOf("FruitPopMold") as FruitPopMold).GetLiquidColors());
        Assert.True(Logged("VO: Ingredients/SSCSS_Ingredients_Tilt"));
        Assert.Null(GameObject.Find("OrangeJuice(Clone)"));
        Assert.NotNull(GameObject.Find("AppleJuice"));
        // Next leads on to the freezing step.
        InputScript.Run("tap NextButton\nwait 4");
        Assert.IsType<FreezeRusticRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void FruitsPickedOneByOneArePouredWithTheirVoiceLinesUntilTheBlenderIsFull()
    {
        StartAtStep("Smoothie", 1);
        // Four picks, with honey twice, while the step stays a
        // SmoothieDynamicIngredientsRecipeStep; after the fourth the blender is full and mixing
        // starts.
        foreach (string fruit in new[] { "Chia", "Spinach", "Honey", "Honey" })
        {
            Assert.IsType<SmoothieDynamicIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
            InputScript.Run("tap " + fruit + "\nwait 2\ndrag " + fruit + "(Clone) Blender 1\nwait 1\ntilt -1 0 0 5\nwait 3");
        }

        // Leaves out the shared move and tilt lines, so 4 means one ingredient line per pour.
        Assert.Equal(4, EngineHost.Log.Count(line => line.StartsWith("VO: Ingredients/") && !line.EndsWith("MoveToBlender") && !line.EndsWith("_Tilt")));
        Assert.True(Logged("VO: Ingredients/SSCSS_Ingredients_MoveToBlender"));
        Assert.Equal(2f, RecipeManager.Instance.RecipeIngredients["Honey"].Quantity);
        Assert.IsType<MixingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void ATapFillsTheFreeAnchorADropReplacesTheOneUnderItAndNextShowsWhenAllAreFull()
    {
        // A tapped stick fills the free stick anchor and Next appears; dropping another stick on
        // the anchor swaps it in.
        StartAtStep("CakePops", 3);
        InputScript.Run("tap StickBlue\nwait 1");
        RecipeItemAnchor anchor = (RecipeManager.Instance.DessertsInRecipe["CakePop"] as CakePop).m_StickAnchor;
        Assert.Equal("StickBlue", anchor.ItemId);
        Assert.True(GameObject.Find("NextButton").activeSelf);

        InputScript.Run("drag StickPink StickAnchor 1\nwait 1");
        Assert.Equal("StickPink", anchor.ItemId);
        // StickBlue is taken out of AddedItems when replaced, not kept beside the new stick.
        Assert.Equal(new[] { "StickPink" }, RecipeManager.Instance.GetCurrentRecipeStep().AddedItems.Keys);

        InputScript.Run("tap NextButton\nwait 4");
        Assert.IsType<DippingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }
}
