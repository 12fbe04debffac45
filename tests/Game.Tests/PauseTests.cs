/*
 * Opens CakePops at step 2 and exercises the pause panel: pausing and continuing, quitting to the
 * menu, and the voice-over toggle and its saved value. It also checks a panel container placed in
 * the scene under a moved parent. Each test checks manager state and the views found afterwards.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void ThePausePanelPausesShowsTheOrderAndContinues()
    {
        StartAtStep("CakePops", 2);
        Run(34.1f); // late in a play, where a float clock rounds above the game's
        InputScript.Run("tap PauseButton\nwait 1");

        Assert.True(Logged("View opened: PausePopupView"));
        Assert.True(PauseManager.Instance.IsPaused);
        // The pause popup writes the special order to the log.
        Assert.True(Logged("Special order: "));

        InputScript.Run("tap ContinueButton\nwait 1");
        Assert.False(PauseManager.Instance.IsPaused);
        // Compared with == so that a popup Unity has destroyed, which it reports as null, also
        // passes.
        Assert.True(Object.FindObjectOfType(typeof(PausePopupView)) == null);
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(BakeStepView)) as View).State);
    }

    [Fact]
    public void APanelFoundInTheSceneUnderAnOffsetParentSlidesBackToItsPlace()
    {
        GameObject container = null;
        StartAtStep("CakePops", 2, () =>
        {
            container = Object.Instantiate(Resources.Load("Prefabs/GameScene/PausePanelContainer")) as GameObject;
            container.name = "PausePanelContainer";
            container.transform.parent = new GameObject("Holder").transform;
            container.transform.parent.position = new Vector3(0f, 100f, 0f);
            container.transform.localPosition = new Vector3(450f, 230f, 0f);
        });

        Assert.False(PausePanelController.Instance.IsHidden());
        // The parent is at y 100 and the local offset is (450, 230), so the world position must be
        // (450, 330).
        Assert.Equal(new Vector3(450f, 330f, 0f), container.transform.position);
    }

    [Fact]
    public void HomeQuitsTheRecipeToTheMenu()
    {
        StartAtStep("CakePops", 2);
        InputScript.Run("tap PauseButton\nwait 1\ntap HomeButton\nwait 4");

        Assert.True(RecipeManager.Instance.Recipe == null);
        Assert.False(PauseManager.Instance.IsPaused);
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(MainMenuView)) as View).State);
        // Quitting in the middle of a recipe must raise no exception in the host.
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheVoiceOverButtonTurnsVoiceOffAndOnAndTheChoiceIsSaved()
    {
        StartAtStep("CakePops", 2);
        InputScript.Run("tap PauseButton\nwait 1\ntap VoiceOverButton\nwait 1");

        Assert.False(AudioManager.Instance.IsVOEnabled);
        // Reset restarts the managers, so the value read next comes from the saves.
        EngineHost.Reset();
        Assert.False(SaveManager.Instance.IsVOSFXOn);

        StartAtStep("CakePops", 2);
        InputScript.Run("tap PauseButton\nwait 1\ntap VoiceOverButton\nwait 1");
        Assert.True(SaveManager.Instance.IsVOSFXOn);
    }
}
