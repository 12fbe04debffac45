/*
 * Drives the painting recipe steps with scripted touch input on the GameTest host, then checks
 * what the canvas textures hold and how the step flow reacts. Each test opens a recipe at a chosen
 * step. Some pass a setup callback that stages what an earlier step would have left. The test then
 * runs an input script and reads the canvas's evaluation percentage, texels through Pixel, log
 * lines and the current recipe step. The configuration text is read once per test instance and
 * registered back in Dispose, because one theory replaces it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PaintingStepTests : GameTest
{
    private const string CONFIGURATION = "Data/Configuration";
    /// <summary>
    /// Read when each test instance is built, before any test here can register other configuration
    /// text.
    /// </summary>
    private readonly string m_Configuration = (Resources.Load(CONFIGURATION) as TextAsset).text;

    /// <summary>
    /// Runs after every test in this class, so a configuration replaced by the threshold theory is
    /// put back for the tests that follow.
    /// </summary>
    public override void Dispose()
    {
        // Copied to a local so the registered factory captures only the text, not this test
        // instance.
        string configuration = m_Configuration;
        Resources.Register(CONFIGURATION, () => new TextAsset(configuration));
        base.Dispose();
    }

    [Fact]
    public void RubbingTheButterGreasesThePanThenTheNextStepOpens()
    {
        // Step 0 of CrispySquares is the greasing step, with the butter as its tool and a
        // GreaseCanvas to paint.
        StartAtStep("CrispySquares", 0);
        GreaseCanvas canvas = Find<GreaseCanvas>();

        // A slow drag: under 2 units a frame, but more in each half second that the rubbing sound measures.
        InputScript.Run("drag GreaseButter GreaseCanvas 8");

        // The slow drag must cover part of the canvas without reaching completion: between 10% and
        // 50% of it.
        float painted = canvas.Evaluation.Percentage;
        Assert.InRange(painted, 0.1f, 0.5f);
        // Texels are 64 x 64 from the lower left, so (32, 32) is the middle the drag crossed and
        // (0, 63) is the upper left corner it missed.
        Assert.Equal(Color.white, Pixel(canvas, 32, 32));
        Assert.Equal(0f, Pixel(canvas, 0, 63).a);
        // The butter's x scale shrinks with the painted share: at 30% painted it must be 0.7,
        // checked to 3 decimals.
        Assert.Equal(1f - painted, GameObject.Find("GreaseButter").transform.localScale.x, 3);
        Assert.True(Logged("SFX loop: ButterTouchMovedNormalSFX"));
        // The rubbing loop was started during the drag but must have stopped once the finger
        // lifted.
        Assert.False(AudioManager.Instance.IsLoopingSFXPlaying(GreaseButter.NORMAL_SFX_TAG));

        // Three circles of radius 40 reach the corner as well, and the wait gives the step time to
        // close its view.
        InputScript.Run("circle GreaseCanvas 3 40\nwait 3");

        Assert.Equal(Color.white, Pixel(canvas, 0, 63));
        Assert.False(AudioManager.Instance.IsLoopingSFXPlaying("Revealing"));
        Assert.True(Logged("View closed: GreaseStepView"));
        // No Next tap is scripted, so the greasing step is expected to move on to the
        // AddIngredients step by itself.
        Assert.IsType<AddIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    /// <summary>
    /// What the earlier stick step leaves: a stick, whose first child is its sprite, on the cake pop's anchor.
    /// </summary>
    private static void PutStickOnCakePop()
    {
        GameObject stick = new GameObject("Stick");
        // The sprite is parented after AddComponent, which makes it the stick's first and only
        // child.
        new GameObject("StickSprite").AddComponent<BudgeSprite>().transform.parent = stick.transform;
        ((CakePop)RecipeManager.Instance.DessertsInRecipe["CakePop"]).m_StickAnchor.SetItem("StickPink", stick);
    }

    [Fact]
    public void IcingPaintsThePickedColourNamesItForTheCardAndShowsNext()
    {
        // The callback stages the stick before step 5 opens, since no earlier step has been
        // played.
        StartAtStep("CakePops", 5, PutStickOnCakePop);
        IcingCanvas canvas = Find<IcingCanvas>();
        // The colour the Blue item carries is what the canvas and, later, the bouquet are checked
        // against.
        IcingScrollDataItem blue = (IcingScrollDataItem)GameObject.Find("Blue").GetComponent<ItemContainer>().ScrollDataItem;

        InputScript.Run("tap Blue\ndrag Sprinkles IcingCanvas");

        Assert.Equal(blue.m_InlineColor, Pixel(canvas, 32, 32));
        // Picking the colour also names it for the card, in lower case.
        Assert.Equal("blue", RecipeManager.Instance.GetCurrentRecipeStep().GetIngredientText());
        // One drag stays under the threshold, so no NextButton exists yet.
        Assert.Null(GameObject.Find("NextButton"));

        InputScript.Run("circle IcingCanvas 3 40\nwait 1\ntap NextButton\nwait 3");

        Assert.True(Logged("View closed: IcingStepView"));
        Assert.IsType<AssemblingRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
        CakePopBouquet bouquet = (CakePopBouquet)RecipeManager.Instance.GetRecipeItem("CakePopBouquet");
        // The painting carries into the assembling step: the bouquet's first sprinkle texture
        // shows the same blue at its middle.
        Assert.Equal(blue.m_InlineColor, ((Texture2D)bouquet.m_SprinkleRenderers[0].material.mainTexture).GetPixel(32, 32));
    }

    [Fact]
    public void ToolButtonsSwitchToolsAndALockedOneOpensTheStore()
    {
        StartAtStep("CakePops", 5, PutStickOnCakePop);
        Assert.True(Button("Sprinkles").m_SelectedVisual.activeSelf);

        InputScript.Run("tap IcingPenButton(Clone)");

        // While IcingPen is unpurchased, its button opens the store and leaves Sprinkles in place.
        Assert.True(Logged("Store opened: IcingPen"));
        Assert.NotNull(GameObject.Find("Sprinkles"));

        InAppStore.Instance.SetPurchased("IcingPen");
        // Once the pen is purchased, the same tap swaps the tools, and the wait lets the swap
        // finish.
        InputScript.Run("tap IcingPenButton(Clone)\nwait 1");

        Assert.NotNull(GameObject.Find("IcingPen"));
        Assert.Null(GameObject.Find("Sprinkles"));
        Assert.True(Button("IcingPen").m_SelectedVisual.activeSelf);
        Assert.False(Button("Sprinkles").m_SelectedVisual.activeSelf);
    }

    [Fact]
    public void AToolButtonSwitchesToAToolOfAnotherKind()
    {
        // GreaseButter is added to step 3's appliances before the step opens, so a button for it
        // is built beside the Cloth's.
        StartAtStep("CandyApple", 3, () => RecipeManager.Instance.Recipe.GetRecipeStep(3).Appliances.Add("GreaseButter"));

        InputScript.Run("tap GreaseButterButton(Clone)\nwait 1");

        Assert.NotNull(GameObject.Find("GreaseButter"));
        Assert.Null(GameObject.Find("Cloth"));
        Assert.True(Button("GreaseButter").m_SelectedVisual.activeSelf);
    }

    [Theory]
    [InlineData("CandyApple", 3)]
    [InlineData("Smoothie", 4)]
    public void TheOtherPaintingStepsPaintAndShowNextPastTheThreshold(string recipe, int step)
    {
        StartAtStep(recipe, step);
        RevealingCanvas canvas = Find<RevealingCanvas>();

        InputScript.Run("circle " + canvas.name + " 3 40");

        // Three circles take both recipes to at least 0.85, which is past their threshold, so
        // NextButton must exist.
        Assert.True(canvas.Evaluation.Percentage >= 0.85f);
        Assert.NotNull(GameObject.Find("NextButton"));
        Run(1f);
    }

    [Fact]
    public void ThePercentageIsTheShareOfCheckpointsWithinReachOfTheStrokes()
    {
        StartAtStep("CandyApple", 3);

        // Of the 10 x 10 checkpoints, 12 units apart, 16 lie within 30 units of the middle.
        InputScript.Run("tap RevealingCanvas\ntap RevealingCanvas");

        // Tapping the middle twice still gives 16 of 100, that is 0.16, because a checkpoint
        // reached twice counts once.
        Assert.Equal(0.16f, Find<RevealingCanvas>().Evaluation.Percentage, 3);
    }

    [Theory]
    [InlineData("completionThreshold=0.85", false)]
    [InlineData("", true)]
    public void TheThresholdComesFromTheConfigurationWithTheStepsValueAsDefault(string configuration, bool nextShown)
    {
        // Registered before the step starts, so the step reads this text. An empty text leaves the
        // step's own threshold in force.
        Resources.Register(CONFIGURATION, () => new TextAsset(configuration));
        StartAtStep("CandyApple", 3);
        RevealingCanvas canvas = Find<RevealingCanvas>();

        // 82 checkpoints hit, one by one: past the step's 0.8, short of the configured 0.85.
        canvas.Evaluation.m_HitRadius = 1f;
        Bounds area = canvas.renderer.bounds;
        for (int i = 0; i < 82; i++)
        {
            // Each point is the middle of one cell of a 10 x 10 grid over the bounds, filled row
            // by row from the lower left. For example, i = 23 gives column 3, row 2, at 3.5 and
            // 2.5 tenths of the width and height.
            Vector3 point = area.min + new Vector3((i % 10 + 0.5f) * area.size.x / 10, (i / 10 + 0.5f) * area.size.y / 10, 0f);
            canvas.Evaluation.TestHits(point, point);
        }

        // 82 of 100 is 0.82. That is at or above 0.8, which shows Next, but below 0.85, which does
        // not.
        Assert.Equal(nextShown, GameObject.Find("NextButton") != null);
    }

    [Fact]
    public void TheClothLeavesATraceAndGoingBackClearsIt()
    {
        StartAtStep("CandyApple", 3);
        RevealingCanvas canvas = Find<RevealingCanvas>();
        // The cloth leaves opaque texels. Pausing opens the panel whose previous button is used
        // next.
        InputScript.Run("drag Cloth RevealingCanvas\ntap PauseButton\nwait 1");
        Assert.Equal(1f, Pixel(canvas, 32, 32).a);

        // The pause panel of this game hides its previous button; the flow behind it is the same.
        Find<PausePanel>().m_PreviousButton.gameObject.SetActive(true);
        InputScript.Run("tap PreviousButton\nwait 3");

        // Going back sets the evaluation to 0, clears the painted texels and leaves the canvas
        // disabled.
        Assert.Equal(0f, canvas.Evaluation.Percentage);
        Assert.Equal(0f, Pixel(canvas, 32, 32).a);
        Assert.False(canvas.IsEnabled);
        Assert.IsType<AddIngredientsRecipeStep>(RecipeManager.Instance.GetCurrentRecipeStep());
    }

    private static T Find<T>() where T : Object
    {
        // Returns the first active object of type T, or null when there is none.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    private static ApplianceButton Button(string appliance)
    {
        // Returns the first button found whose appliance name matches, or null when none does.
        foreach (ApplianceButton button in Object.FindObjectsOfType(typeof(ApplianceButton)))
        {
            if (button.m_ApplianceName == appliance)
            {
                return button;
            }
        }
        return null;
    }

    /// <summary>
    /// A texel of what was painted on the canvas (64 x 64 over its area, from its lower left).
    /// </summary>
    private static Color Pixel(TouchableCanvas canvas, int x, int y)
    {
        // The cast requires the canvas's main texture to be a Texture2D.
        return ((Texture2D)canvas.renderer.material.GetTexture("_MainTex")).GetPixel(x, y);
    }
}
