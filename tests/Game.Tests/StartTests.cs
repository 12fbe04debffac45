/*
 * Starts the game scene and checks the main menu: its launch behaviour and its inactivity
 * voice-over timing. It also checks how picking a free or locked dessert, and the menu buttons,
 * route through views, the store and the logs. Last, it checks how touches are ordered and
 * swallowed between registered targets. Time moves through Run and scripted input, and most checks
 * read lines the host logs.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheMenuOpensWithItsTitleIntroAndMusicAndAnInterstitialOnlyFromTheSecondLaunch()
    {
        // Cleared first, since the list gathers every interstitial shown over both launches of
        // this test.
        CBWrapper.ShownInterstitials.Clear();
        GameScene.Start();
        Run(1f);

        Assert.True(Logged("View opened: MainMenuView"));
        Assert.True(Logged("VO: MainMenu/SSCSS_Menu01"));
        Assert.True(Logged("VO: MainMenu/SSCSS_Menu04"));
        Assert.True(Logged("Music: Music_MM_Music"));
        // The kids' gallery stays hidden on this launch.
        Assert.False((Object.FindObjectOfType(typeof(MainMenuView)) as MainMenuView).m_KidGalleryContainer.activeSelf);
        Assert.Empty(CBWrapper.ShownInterstitials);
        Assert.True(Logged("Popup: rate this app"));

        // The next launch starts the rate-this-app stand-in afresh: only the saves tell it has asked.
        typeof(RateThisAppManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A second start, with the saves kept, counts as the second launch.
        GameScene.Start();
        Run(1f);

        Assert.Equal(new[] { "Launch2" }, CBWrapper.ShownInterstitials);
    }

    [Fact]
    public void TheInactivityVOPlaysAfterFifteenSecondsWithoutATouchAndNotWhilePausedOrTouched()
    {
        GameScene.Start();
        // Time spent paused does not count toward the 15 seconds.
        PauseManager.Instance.Pause();
        Run(20f);
        PauseManager.Instance.Resume();
        // 14 seconds after resuming is short of 15, so the VO must not have played yet.
        Run(14f);
        Assert.False(Logged("VO: MainMenu/SSCSS_Menu03"));

        // 1.5 more seconds makes 15.5, past the limit.
        Run(1.5f);
        Assert.True(Logged("VO: MainMenu/SSCSS_Menu03"));

        // A finger kept on the screen starts the countdown over.
        EngineHost.Log.Clear();
        // A 16-second hold would pass 15 seconds without the restart. The log was cleared so that
        // only a new VO line could match.
        InputScript.Stroke(new Vector2(10f, 10f), new Vector2(10f, 10f), 16f);
        Assert.False(Logged("VO: MainMenu/SSCSS_Menu03"));
    }

    [Fact]
    public void AFreeDessertPlaysItsVOClosesTheMenuAndOpensItsFirstStepWithItsItems()
    {
        GameScene.Start();
        // BudgeClubButton is tapped after the dessert is picked, and no parent page view may come
        // of it.
        InputScript.Run("wait 1\ntap CakePops\ntap BudgeClubButton\nwait 4");

        Assert.True(Logged("VO: MainMenu/SSCSS_Store02"));
        Assert.True(Object.FindObjectOfType(typeof(CustomParentPageView)) == null);
        Assert.True(Logged("View closed: MainMenuView"));
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(AddIngredientsStepView)) as View).State);
        // The first step's bowl is displayed and its ingredient prefab is instantiated.
        Assert.Equal(RecipeItem.eItemState.DISPLAYED, RecipeManager.Instance.BowlsInRecipe["MixingBowl"].ItemState);
        Assert.NotNull(GameObject.Find("CakeMix(Clone)"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALockedDessertOpensTheStoreUnpaidAndLoadsNothing()
    {
        GameScene.Start();
        InputScript.Run("wait 1\ntap CandyApple\nwait 2");

        Assert.True(Logged("Store opened: CandyApple"));
        Assert.True(RecipeManager.Instance.Recipe == null);
        // A locked dessert only opens the store, so the menu stays open.
        Assert.Equal(View.eStateId.OPENED, (Object.FindObjectOfType(typeof(MainMenuView)) as View).State);
    }

    [Fact]
    public void TheMenuButtonsOpenPrivacyParentsAndTheKidsGallery()
    {
        GameScene.Start();
        // Without internet the first Privacy tap only shows the popup. The second tap, with
        // internet back, opens the web page.
        BudgeInternetReachability.Instance.SetInternetReachable(false);
        InputScript.Run("wait 1\ntap PrivacyButton");
        BudgeInternetReachability.Instance.SetInternetReachable(true);
        InputScript.Run("tap PrivacyButton\ntap BudgeClubButton\nwait 1");

        Assert.True(Logged("Popup: no internet connection"));
        Assert.True(Logged("Web view: http://www.studio.example/?p=privacy"));
        Assert.True(Logged("Analytics: ParentPage_Clicked_Location_Homescreen"));
        Assert.True(Logged("View opened: CustomParentPageView"));

        // Closes the parent page through the flow manager before the gallery is opened.
        FlowManager.Instance.TriggerAction("CLOSE", null, null);
        (Object.FindObjectOfType(typeof(MainMenuView)) as MainMenuView).m_KidGalleryContainer.SetActive(true);
        // The gallery container was forced active just before, because it starts hidden, as the
        // first test checks.
        InputScript.Run("wait 1\ntap KidGallery\nwait 1");
        Assert.True(Logged("View opened: CustomGalleryView"));
    }

    /// <summary>
    /// A touchable square that records the touches it gets.
    /// </summary>
    private class Target : MonoBehaviour, ITouchable
    {
        /// <summary>
        /// Counts OnTouchBegan calls, and OnTouchBegan returns true every time.
        /// </summary>
        public int m_Began;
        public TouchableComponent m_Touch;

        public bool OnTouchBegan(TouchEvent evt) { m_Began++; return true; }
        public void OnTouchMoved(TouchEvent evt) { }
        public void OnTouchEnded(TouchEvent evt) { }
    }

    private static Target MakeTarget(string name, TouchHandler.Priority priority, bool swallows)
    {
        GameObject go = new GameObject(name);
        PrefabBuilder.MakeSolid(go);
        Target target = go.AddComponent<Target>();
        // The component wraps the target and is registered at the given priority. The swallow flag
        // is then set on its handler.
        target.m_Touch = new TouchableComponent(target);
        target.m_Touch.RegisterTouchComponent(priority);
        target.m_Touch.getTouchHandler().m_swallowsTouches = swallows;
        return target;
    }

    [Fact]
    public void TouchesGoToTheHighestPriorityFirstAndASwallowingOwnerKeepsThem()
    {
        Target low = MakeTarget("Low", TouchHandler.Priority.Low, false);
        Target high = MakeTarget("High", TouchHandler.Priority.High, true);

        // High has the higher priority and swallows the touch, so Low gets nothing.
        InputScript.Run("tap High");
        Assert.Equal(1, high.m_Began);
        Assert.Equal(0, low.m_Began);

        high.m_Touch.getTouchHandler().m_swallowsTouches = false;
        // With swallowing off, the same tap reaches Low as well.
        InputScript.Run("tap High");
        Assert.Equal(2, high.m_Began);
        Assert.Equal(1, low.m_Began);

        high.m_Touch.UnregisterTouchComponent();
        InputScript.Run("tap Low");
        // Once unregistered, High's count stays at 2.
        Assert.Equal(2, high.m_Began);
    }
}
