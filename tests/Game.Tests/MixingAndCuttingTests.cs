/*
 * Tests the mixing and cutting steps: stirring circles in a bowl, blender or saucer pan until the
 * mixture is done, and swiping knives through fruit that then falls into the blender or mold. Each
 * test jumps to a step with StartAtStep and draws circles or swipes with InputScript. It then
 * reads the mixing tool, its controller, the mixture layers or the knife, and the current step.
 * Find is the shared lookup of one scene object by type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MixingAndCuttingTests : GameTest
{
    private static T Find<T>() where T : Object
    {
        // Gives null when no such object is in the scene.
        return Object.FindObjectOfType(typeof(T)) as T;
    }

    /// <summary>
    /// Twelve circles finish mixing: one checkmark, the mixing voice line, each recipe's next step,
    /// and the tool leaves the bowl.
    /// </summary>
    [Theory]
    [InlineData("CakePops", 1, "MixingBowl", typeof(BakeRecipeStep))]
    [InlineData("Smoothie", 2, "Blender", typeof(SmoothieTransferRecipeStep))]
    public void StirringInCirclesMixesTheBowlThenTheToolLeavesForTheNextStep(string recipe, int step, string bowl, System.Type nextStep)
    {
        StartAtStep(recipe, step);
        // Two seconds let the tool settle inside the bowl before stirring starts.
        Run(2f);
        MixingTool tool = Find<MixingTool>();
        Assert.True(tool.IsInsideBowl);

        InputScript.Run("circle " + bowl + " 12 100\nwait 4");

        Assert.Equal(1, EngineHost.Log.Count(line => line == "Checkmark"));
        Assert.True(Logged("VO: Mixing/SSCSS_Mixing_Prompt01"));
        Assert.IsType(nextStep, RecipeManager.Instance.GetCurrentRecipeStep());
        Assert.False(tool.IsInsideBowl);
    }

    [Fact]
    public void TheMixedRatioFollowsTheAngleStirredAndAToolReleasedEarlyStaysInTheBowl()
    {
        StartAtStep("CakePops", 1);
        InputScript.Run("wait 2\ncircle MixingBowl 2 100\nwait 2");

        MixingToolController controller = Find<MixingStepView>().MixingToolController;
        // Two circles leave the ratio between 0.2 and 0.6, with no checkmark, the tool still in
        // the bowl, two hints shown and the step unchanged.
        Assert.InRange(controller.MixingRatio, 0.2f, 0.6f);
        Assert.False(Logged("Checkmark"));
        Assert.True(controller.MixingTool.IsInsideBowl);
        Assert.Equal(2, EngineHost.Log.Count(line => line == "Hint shown: HintAnimation"));
        Assert.IsType<MixingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());

        // Half a turn from the edge pulls the tool across: it stops at the volume's size (0, raised to
        // 100) less 60 from the volume's centre.
        InputScript.Run("circle MixingBowl 0.5 100");
        // Precision 1 compares to one decimal place.
        Assert.Equal(40f, Vector3.Distance(controller.MixingTool.ScalableMixture.GetHighestContentVolumeBetweenLiquidAndMixedPowder().m_Volume.position, controller.MixingTool.transform.position), 1);
    }

    [Fact]
    public void StirringTheSaucerPanMeltsItsContentThenMixesTheCerealInItsMixLayers()
    {
        // Butter and marshmallow leave the liquid at 0 and twelve circles bring it to 1; with
        // cereal in, one circle shows the mix vortex and hides the liquid vortex, and eleven more
        // bring the mixed powder and its tint alpha to 1.
        StartAtStep("CrispySquares", 1);
        InputScript.Run("drag Butter(Clone) SaucerPan 1\nwait 1\ntilt -1 0 0 0.2\nwait 2.5\ndrag Marshmallow(Clone) SaucerPan 1\nwait 1\ntilt -1 0 0 0.2\nwait 7");
        SaucerPanMixtureCrispySquare mixture = Find<SaucerPanMixtureCrispySquare>();
        Assert.Equal(0f, mixture.m_LiquidVolume.Ratio);
        InputScript.Run("circle SaucerPan 12 100\nwait 4");
        Assert.Equal(1f, mixture.m_LiquidVolume.Ratio);

        InputScript.Run("drag Cereal(Clone) SaucerPan 1\nwait 1\ntilt -1 0 0 4\nwait 6\ncircle SaucerPan 1 100");
        Assert.True(mixture.m_MixVortex.renderer.enabled);
        Assert.Equal(0f, mixture.transform.Find("LiquidVortex").GetComponent<MixtureLayer>().Tint.a);
        InputScript.Run("circle SaucerPan 11 100\nwait 4");
        Assert.Equal(1f, mixture.m_MixedPowderVolume.Ratio);
        Assert.Equal(1f, mixture.m_MixedPowderVolume.m_Volume.GetComponentInChildren<MixtureLayer>().Tint.a);
    }

    [Fact]
    public void APickedFruitIsSlicedAndDroppedIntoTheBlenderUntilTheMaximumOfFruits()
    {
        // A tapped strawberry opens the slicing sequence; one 200-unit upward swipe leaves the cut
        // part-way, and within six seconds the fruit is sliced, dropped into the blender and
        // counted once, with Next shown.
        StartAtStep("Smoothie", 0);
        InputScript.Run("tap Strawberry\nwait 3");
        Assert.NotNull(Find<SlicingSequence>());

        InputScript.Run("swipe RegularKnife(Clone) up 200");
        CuttingTool knife = Find<CuttingTool>();
        // Read mid-cut, between none and a whole cut.
        Assert.InRange(knife.CuttingRatio, 0.01f, 0.9f);
        InputScript.Run("wait 6");

        Assert.True(Logged("Sliced: Strawberry(Clone)"));
        Assert.True(Logged("SFX: Audio/SFX/FruitDrop"));
        Assert.True((RecipeManager.Instance.BowlsInRecipe["Blender"] as Bowl).ContainsIngredient("Strawberry"));
        Assert.Equal(1f, RecipeManager.Instance.RecipeIngredients["Strawberry"].Quantity);
        Assert.True(GameObject.Find("NextButton").activeSelf);
        Assert.True(Logged("VO: Cutting/SSCSS_Cutting_Slice") && Logged("VO: Cutting/SSCSS_Cutting_AddMore"));

        // A second strawberry brings the step's count to 2 and the flow moves to the dynamic
        // ingredients step.
        InputScript.Run("tap Strawberry\nwait 3\nswipe RegularKnife(Clone) up 200\nwait 8");
        Assert.Equal(2f, (RecipeManager.Instance.Recipe.GetRecipeStep(0) as IngredientCuttingRecipeStep).AddedIngredients["Strawberry"].Quantity);
        Assert.IsType<SmoothieDynamicIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Fact]
    public void TheFineKnifeFollowsAFingerMovingAlongItsPathOnlyAndTheFruitGoesIntoTheMold()
    {
        // The purchase lets the fine knife be tapped after the cherry is picked.
        InAppStore.Instance.SetPurchased("FineKnife");
        StartAtStep("FruitPops", 0);
        InputScript.Run("tap Cherry\nwait 3\ntap FineKnife(Clone)\nwait 1");
        CuttingTool knife = Find<FineKnife>();
        Vector3 start = knife.transform.position;

        // A downward swipe neither moves nor cuts; an upward one moves the knife along its path by
        // the 70 units swiped, and a full cut puts the cherry in the mold and moves to step 1.
        InputScript.Run("swipe FineKnife(Clone) down 100");
        Assert.Equal(0f, knife.CuttingRatio);
        Assert.Equal(start, knife.transform.position);

        InputScript.Run("swipe FineKnife(Clone) up 70");
        Assert.Equal(start.y + 70f, knife.transform.position.y, 1);

        InputScript.Run("swipe FineKnife(Clone) up 200\nwait 6");
        Assert.True((RecipeManager.Instance.BowlsInRecipe["FruitPopMold"] as Bowl).ContainsIngredient("Cherry"));
        Assert.Equal(1, RecipeManager.Instance.CurrentStepIndex);
    }
}
