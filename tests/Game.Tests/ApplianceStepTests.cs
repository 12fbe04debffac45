using UnityEngine;
using Xunit;

public class ApplianceStepTests : GameTest
{
    /// <summary>
    /// Opens a step of a recipe whose first appliance is the given one (the appliance the step loads).
    /// </summary>
    private static T Open<T>(string recipe, int step, string appliance) where T : View
    {
        GameScene.Start();
        RecipeManager.Instance.LoadRecipe(recipe);
        for (int i = 0; i < step; i++)
        {
            RecipeManager.Instance.GoToNextStep();
        }
        RecipeStep current = RecipeManager.Instance.GetCurrentRecipeStep();
        current.Appliances[0] = appliance;
        current.StepParameters["FREEZER_FAIL"] = "FruitPops/FreezerFail";
        Run(4f);
        return (T)Object.FindObjectOfType(typeof(T));
    }

    private static float Meter(Oven oven)
    {
        return (oven.m_FrontRenderer.material.GetFloat("_PositionTop") - oven.m_MeterBottom.position.y) / (oven.m_MeterTop.position.y - oven.m_MeterBottom.position.y);
    }

    private static T Item<T>(string id) where T : RecipeItem
    {
        return (T)RecipeManager.Instance.GetRecipeItem(id);
    }

    [Fact]
    public void ReleasingTheOvenInsideTheWindowBakesTheDessertScaledToTheOven()
    {
        BakeStepView view = (BakeStepView)StartAtStep("CakePops", 2);

        // The pop's dragging zone (250) is wider than 90% of the oven's space (200).
        Assert.Equal(0.72f, Item<CakePop>("CakePop").transform.localScale.x, 3);
        Assert.Same(view.SelectedOven.m_DessertAnchor, Item<CakePop>("CakePop").transform.parent);

        InputScript.Run("hold Tool 2.4");
        Assert.True(Logged("Checkmark"));
        Assert.True(Logged("VO: General/Reactions/SSCSS_React_Reaction02"));
        InputScript.Run("wait 3");
        Assert.True(Logged("View closed: BakeStepView"));
        Assert.IsType<AddToAnchorsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    [Theory]
    [InlineData("Oven", 0.25f)]
    [InlineData("ImprovedOven", 0.45f)]
    public void TheMeterFillsAtTheOvensSpeedAndCoolsTwiceAsFastBelowTheWindow(string oven, float speed)
    {
        BakeStepView view = Open<BakeStepView>("CakePops", 2, oven);

        InputScript.Run("hold Tool 1");
        float held = Meter(view.SelectedOven);
        Assert.InRange(held, speed * 0.85f, speed * 1.1f);
        InputScript.Run("wait 0.25");
        Assert.InRange(held - Meter(view.SelectedOven), speed * 0.45f, speed * 0.55f);
        InputScript.Run("wait 1");

        Assert.Equal(0f, Meter(view.SelectedOven));
        Assert.False(Logged("Checkmark"));
        Assert.True(view.SelectedOven.m_Tool.m_IsEnabled);
    }

    [Fact]
    public void OverheatingFailsFlashesAndResetsTheOven()
    {
        BakeStepView view = (BakeStepView)StartAtStep("CakePops", 2);

        InputScript.Run("hold Tool 3.2");
        Assert.True(Logged("SFX: FailSFX"));
        Assert.False(view.SelectedOven.m_Tool.m_IsEnabled);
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
        FreezeRusticStepView view = Open<FreezeRusticStepView>("FruitPops", 4, freezer);
        Assert.Equal(freezer, view.SelectedOven.GetType().Name);

        InputScript.Stroke(InputScript.At("Tool"), InputScript.At("Tool"), 0.9f / speed);
        InputScript.Run("wait 2");
        Assert.Equal(tellsTheListener, Logged("VO: FruitPops/FreezerFail"));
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
        StartAtStep(recipe, 4);
        Bowl bowl = (Bowl)RecipeManager.Instance.BowlsInRecipe[RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl()];
        bowl.AddIngredient("Blueberry", 1f, false);
        IDippable dipped = (IDippable)Object.FindObjectOfType(dippable);

        InputScript.Run("drag DraggingZone DippingZone\nwait 1");

        Assert.True(dipped.IsDipped());
        if (dipped is CakePop)
        {
            Assert.Equal(bowl.GetAverageTint(), ((CakePop)dipped).m_ChocolateDip.renderer.material.GetColor("_BaseColor"));
        }
        InputScript.Run("wait 3");
        Assert.True(Logged("View closed: DippingStepView"));
    }
}
