using TelraTia.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main menu view: scrolls to a newly completed recipe card, plays the star and confetti payoff,
/// runs the inactivity voice prompt and decides when to show an interstitial.
/// </summary>
public class MainMenuView : View
{
    private const string MENU_VO_PATH = "MainMenu/";                                        // the path of the VOs in the track
    private const string SMOOTHIE_VO_PATH = "SSCSS_Store01";                                // the path of the smoothie VO
    private const string CAKEPOPS_VO_PATH = "SSCSS_Store02";                                // the path of the cakepops VO
    private const string FRUITPOPS_VO_PATH = "SSCSS_Store03";                               // the path of the fruitpops VO
    private const string CRISPY_VO_PATH = "SSCSS_Store04";                                  // the path of the crispy squares VO
    private const string APPLE_VO_PATH = "SSCSS_Store05";                                   // the path of the candy apple VO

    private const string TITLE_VO_PATH = "MainMenu/SSCSS_Menu01";                           // the path of the menu VO
    private const string INTRO_VO_PATH = "MainMenu/SSCSS_Menu04";                           // the path of the menu intro VO
    private const string INACTIVITY_VO_PATH = "MainMenu/SSCSS_Menu03";                      // the path of the inactivity VO
    private const string FIVE_STAR_PAYOFF_VO_PATH = "General/Reactions/SSCSS_React_Reaction13"; // The path of 5 star payoff VO

    /// <summary>
    /// Read as a divisor of the playthrough count: 0 means no skipping, so the interstitial is
    /// tried on every eligible return.
    /// </summary>
    private const string BACK_TO_MENU_MAX_COUNT = "Chartboost_Back_To_Menu_Max_Count";      // the remote key that holds the max num of past playthroughs to start showing ads

    protected const float CONFETTI_DURATION = 3.0f;                                     // the time of confetti animation until it completes it cycle
    private const float UPDATE_LAST_STAR_DELAY = 1.0f;                                  // wait for an additional second before updating the last star.

    /// <summary>
    /// Size in megabytes, compared against SystemInfo.systemMemorySize.
    /// </summary>
    private const int LOWEND_DEVICE_MEMORY = 1024;

    public const float SCROLL_VELOCITY = 1500;                                          // the scrolling velocity assigned to the scroll container

    public ScrollItemController m_ScrollItemController;                                 // the scroll item controller

    public GameObject m_KidGalleryContainer;                                            // the kids gallery button container
    public UIButton m_KidGallery;                                                       // the kids gallery button

    public UIButton m_PrivacyButton = null;                                             // privacy button
    public UIButton m_BudgeClubButton = null;                                           // budge club button
    public UIButton m_SettingsButton = null;                                            // settings button

    public GameObject m_ForParentsContainer = null;                                     // For parents container

    public List<LocalizedText> m_LocalizedText = null;

    protected const string DEFAULT_VO_PATH = "MainMenu/SSBS_Menu03";                    // the path of the default VO if the player didn't click on any of the recipes
    protected const string OPTIONAL_DEFAULT_VO_PATH = "SpecialOrders/SSBS_Orders01";    // the optional path of the default VO, could be the pack VO
    protected const float DEFAULT_VO_DELAY = 3.0f;                                      // the delay before playing default VO
    protected float m_CurrentTimeRemainingToPlayVO = 0f;                                // the time remaining before playing VO the inactivity VO prompt

    protected const string MORE_APPS_LOCATION = "MainMenu";                             // the more apps button location in the main menu

    private const float PARENTS_CORNER_PULSE_AMOUNT = 0.2f;                             // How much the parents corner should pulse in scale
    private const float PARENTS_CORNER_PULSE_PERIOD = 1.5f;                             // How quickly the parents corner should pulse

    public float m_TimeRemainingToPlayPromoVO = DEFAULT_VO_DELAY;                       // the time remaining before playing VO the inactivity VO prompt
    private string m_PreviousScene = string.Empty;

    private ScrollTouchController m_ScrollTouchController;                              // the scroll touch controller
    private List<ScrollDataItem> m_Components;                                         // the main menu components

    private bool m_HasCompletedOrder = false;                                           // whether the user has completed his order or not
    private bool m_HasCompletedAllStars = false;                                        // whether the user completed all stars for the completed order
    private bool m_IsLockedItemClicked = false;                                         // whether a locked item was clicked to come to this view

    /// <summary>
    /// Seconds without a reset before the inactivity VO plays; the timer restarts itself each time
    /// it fires.
    /// </summary>
    private float m_InactivityTime = 15f;                                               // the time of inactivity.
    private Timer m_InactivityTimer;                                                    // the inactivity timer to prompt inactivity VO
    private ConfettiMaker m_Confetti = null;                                            // the confetti animation that is supposed to play when thw user unlock a new recipe
    private bool m_IsPlayingConfetti = false;                                           // the confetti is playing
    private float m_PayoffTimer = 0f;                                                   // the counter for payoff playing

    protected override void Start()
    {
        base.Start();

        m_CurrentTimeRemainingToPlayVO = m_TimeRemainingToPlayPromoVO;

        // Read once in Start; ScrollOnViewOpened clears the manager field afterwards, so this flag
        // keeps the value for the rest of the view.
        m_HasCompletedOrder = RecipeManager.Instance.NewlyCompletedSpecialOrder != null;

        // We don't care about the return value right now, 
        // it's potentially used to update the if budge clug is truly displayed or not.
        MoreAppsManager.Instance.ShowMoreAppsButton(MORE_APPS_LOCATION, "Prefabs/MoreApps/MoreAppsMainMenuButton");

        // Disable the kid gallery button if the player didn't record anything
        m_KidGalleryContainer.SetActive(GalleryItemManager.Instance.GalleryItems.Count > 0);

        // On devices with 1024 MB or less the scroll slows down faster, so it settles in fewer
        // frames.
        if (SystemInfo.systemMemorySize <= LOWEND_DEVICE_MEMORY && m_ScrollItemController != null)
        {
            m_ScrollItemController.Decceleration = 2000f;
        }

        m_InactivityTimer = new Timer(m_InactivityTime);
        m_InactivityTimer.m_OnDone += OnInactivityTimeOut;
        m_InactivityTimer.Start();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        m_PrivacyButton = null;
        m_BudgeClubButton = null;
        m_ForParentsContainer = null;
        m_ScrollTouchController = null;
        m_ScrollItemController = null;
        if (m_Components != null)
        {
            m_Components.Clear();
            m_Components = null;
        }

        if(m_Confetti != null)
        {
            m_Confetti.End();
            GameObject.DestroyImmediate(m_Confetti.gameObject);
            m_Confetti = null;
        }
    }

    protected void Update()
    {
        // While paused, neither the inactivity timer nor the confetti timer advances, so a pause
        // stretches both.
        if(PauseManager.Instance.IsPaused)
        {
            return;
        }

        // A finger on the screen starts the inactivity countdown over.
        if (Input.touchCount > 0)
        {
            m_InactivityTimer.Start();
        }
        m_InactivityTimer.Update();

        if (m_IsPlayingConfetti == true)
        {
            // OnPayoffEnded clears m_IsPlayingConfetti, so it runs once per payoff, about 3
            // seconds after the confetti starts.
            m_PayoffTimer += Time.deltaTime;
            if (m_PayoffTimer >= CONFETTI_DURATION)
            {
                OnPayoffEnded();
            }
        }
    }

    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        VOController.Instance.PlayVO(new VOController.sVOInfo(TITLE_VO_PATH, string.Empty, false, true));
        VOController.Instance.PlayVO(new VOController.sVOInfo(INTRO_VO_PATH, string.Empty, true, false));

        // "FROM" tells which scene opened the menu; it decides whether the rate popup, a launch ad
        // or a playthrough count applies.
        m_PreviousScene = parameters.GetOrNull("FROM");
        if (m_PreviousScene == "SPLASH" || m_PreviousScene == "INTRO" || m_PreviousScene == "NATIVE_MOVIE_PLAYER")
        {
            // The rate popup and the launch interstitial are never shown in the same load.
            bool popupIsShown = false; //if true that means that the rate this Popup is showning, no need to show interstitial at the same timeframe.

            if (RateThisAppManager.Instance.IsAppRated == false)
            {
                popupIsShown = RateThisAppManager.Instance.TriggerPopup();
            }

            // show interstitial
            if (SaveManager.Instance.IsFirstTimeLaunch == false && popupIsShown == false)
            {
                TryShowInterstitial("Launch2");
            }
        }
        else if (m_PreviousScene == "FINAL")
        {
            // Counted before ScrollOnViewOpened runs, so TryChartboostBackToMenu already sees the
            // new total.
            SaveManager.Instance.NumberOfPlaythroughs++;
        }

        if (GameConstants.PARENT_PAGE_ENABLED)
        {
            m_BudgeClubButton.gameObject.SetActive(true);
        }
        else
        {
            m_BudgeClubButton.gameObject.SetActive(false);
        }

        Utils.ShowSpinner(false);

        // Cleared only after the interstitial check above, so the first launch never gets a launch
        // ad.
        if (SaveManager.Instance.IsFirstTimeLaunch)
        {
            SaveManager.Instance.IsFirstTimeLaunch = false;
        }

        base.OnViewLoaded(parameters);
    }

    public void SetLockedItemClicked(bool isClicked)
    {
        m_IsLockedItemClicked = isClicked;
    }

    protected override void OnViewOpened()
    {
        Telemetry.MainMenuSession_Start();
        Telemetry.MainMenuIAP_First_Served();

        base.OnViewOpened();

        AudioManager.Instance.StopMusic(false);
        AudioManager.Instance.StopUIMusic(false);
        AudioManager.Instance.PlayUIMusic("Music_MM_Music");

        ScrollOnViewOpened();
    }

    public void PausePrompt()
    {
        m_CurrentTimeRemainingToPlayVO = 0.0f;
    }
    public void ResumePrompt()
    {
        m_CurrentTimeRemainingToPlayVO = m_TimeRemainingToPlayPromoVO;
    }

    // Gain focus is called when the view gain focus and it will possibly trigger an action and close the view.
    public override void GainFocus(Dictionary<string, object> parameters)
    {
        base.GainFocus(parameters);
        MoreAppsManager.Instance.ShowMoreAppsButton(MORE_APPS_LOCATION);
        UpdateLocalizedText();
    }

    protected override void OnFocusLost()
    {
        base.OnFocusLost();
        MoreAppsManager.Instance.HideMoreAppsButton();
        VOController.Instance.StopVO();
        StopPulsingParentsCorner();
    }

    public override void CloseView(Dictionary<string, object> parameters)
    {
        MoreAppsManager.Instance.HideMoreAppsButton();
        base.CloseView(parameters);
    }

    protected override void StartClosingSequence()
    {
        // Child components start closing at once; the view itself may wait for the selection VO to
        // finish.
        foreach (ViewComponent vc in m_ViewComponents)
        {
            vc.StartClosingSequence();
        }

        // play VO if the user selected a recipe
        if (RecipeManager.Instance.Recipe != null && !string.IsNullOrEmpty(RecipeManager.Instance.Recipe.RecipeName))
        {
            // OnCloseVOEnded completes the close when the queued VOs end; it also clears this
            // callback so it fires once.
            VOController.Instance.m_OnQueuedVOsEnded = OnCloseVOEnded;

            // The recipe name is mapped to an enum name; Enum.Parse throws if the mapped string is
            // not a member of eDessertTypes.
            BakingEnums.eDessertTypes chosenItem = (BakingEnums.eDessertTypes)Enum.Parse(typeof(BakingEnums.eDessertTypes), BakingEnums.AssetNameToEnum(RecipeManager.Instance.Recipe.RecipeName));

            PlaySelectionVO(chosenItem);
        }
        else  // otherwise just close the view normally
        {
            base.StartClosingSequence();
        }
    }


    protected override void StartFocusLosingSequence()
    {
        if (m_IsLockedItemClicked == true)
        {
            m_IsLockedItemClicked = false;
        }

        base.StartFocusLosingSequence();
    }

    private void OnCloseVOEnded()
    {
        VOController.Instance.m_OnQueuedVOsEnded = null;
        OnViewClosed();
        AudioManager.Instance.StopUIMusic();
    }

    /// <summary>
    /// A dessert with no VO of its own closes right away through OnCloseVOEnded, so the close never
    /// waits on a VO that was never queued.
    /// </summary>
    private void PlaySelectionVO(BakingEnums.eDessertTypes chosenItem)             // plays a selection VO depending on the item passed 
    {
        string path = MENU_VO_PATH;
        string voPath = string.Empty;

        switch (chosenItem)
        {
            case BakingEnums.eDessertTypes.CAKE_POPS:
                voPath = CAKEPOPS_VO_PATH;
                break;

            case BakingEnums.eDessertTypes.CANDY_APPLE:
                voPath = APPLE_VO_PATH;
                break;

            case BakingEnums.eDessertTypes.CRISPY_SQUARES:
                voPath = CRISPY_VO_PATH;
                break;

            case BakingEnums.eDessertTypes.FRUIT_POPS:
                voPath = FRUITPOPS_VO_PATH;
                break;

            case BakingEnums.eDessertTypes.SMOOTHIE:
                voPath = SMOOTHIE_VO_PATH;
                break;
        }

        if (string.IsNullOrEmpty(voPath) == false)
        {
            // Example: CAKE_POPS gives "MainMenu/SSCSS_Store02".
            VOController.Instance.PlayVO(new VOController.sVOInfo(path + voPath, string.Empty, false, true));
        }
        else
        {
            OnCloseVOEnded();
        }
    }

    private void OnInactivityTimeOut()
    {
        // Rearm before playing, so the prompt repeats every m_InactivityTime seconds.
        m_InactivityTimer.Start(m_InactivityTime);
        VOController.Instance.PlayVO(new VOController.sVOInfo(INACTIVITY_VO_PATH, string.Empty, false, false));
    }

    protected void ScrollOnViewOpened()
    {
        if (m_HasCompletedOrder == true)
        {
            MainMenuRecipeCard targetRecipeCard = null;
            // scroll directly to the completed recipe
            if (m_ScrollItemController != null && m_ScrollItemController.ScrollData != null)
            {
                for (int index = 0; index < m_ScrollItemController.ScrollData.m_ComponentList.Count; index++)
                {
                    // Cards are matched by comparing m_ItemId with the recipe enum's ToString
                    // name.
                    if (m_ScrollItemController.ScrollData.m_ComponentList[index].m_ItemId == RecipeManager.Instance.NewlyCompletedSpecialOrder.Recipe.ToString())
                    {
                        targetRecipeCard = m_ScrollItemController.ScrollData.m_ComponentList[index].m_ToBeDisplayed.GetComponentInChildren<MainMenuRecipeCard>();
                        m_ScrollItemController.SnapToItem(index);
                        break;
                    }
                }
            }

            if (targetRecipeCard != null)
            {
                // All stars are complete when the completed count equals the card's star slot
                // count; only then does the confetti payoff follow the star animation.
                m_HasCompletedAllStars = (targetRecipeCard.NbStarsCompleted == targetRecipeCard.m_Stars.Count);

                if (m_HasCompletedAllStars)    // if the user just completed all the stars
                {
                    targetRecipeCard.ShowLastStarAnimation(OnStarAnimationCompleted);
                }
                else
                {
                    targetRecipeCard.ShowLastStarAnimation(OnStarAnimationCompleted);
                    // Without the full set the parents corner starts pulsing now; with it, the
                    // pulse waits until the payoff ends.
                    StartPulsingParentsCorner();
                }
            }

            // Cleared so that reopening the menu does not replay the same star animation.
            RecipeManager.Instance.NewlyCompletedSpecialOrder = null;
        }
        else    // otherwise go to the recipe or packs depending on user preference
        {
            TryChartboostBackToMenu();
        }
    }

    protected void OnScrollOver()
    {
        m_ScrollTouchController.GetComponent<Collider>().enabled = true;
    }

    private void VoCompleted()
    {
        ResumePrompt();
    }

    private void StartPulsingParentsCorner()
    {
        if (null == m_ForParentsContainer)
        {
            return;
        }

        // Z stays 0 so only the 2D width and height pulse.
        var amount = new Vector3(PARENTS_CORNER_PULSE_AMOUNT, PARENTS_CORNER_PULSE_AMOUNT, 0);
        var args = new Hashtable();
        args.Add("amount", amount);
        args.Add("time", PARENTS_CORNER_PULSE_PERIOD);
        args.Add("looptype", "loop");

        iTween.PunchScale(m_ForParentsContainer, args);
    }

    private void StopPulsingParentsCorner()
    {
        if (null == m_ForParentsContainer)
        {
            return;
        }

        // Stops every iTween on the container, not only the pulse.
        iTween.Stop(m_ForParentsContainer);
    }

    private void UpdateLocalizedText()
    {
        foreach (var text in m_LocalizedText)
        {
            LocalizedFontText fontText = text.GetComponent<LocalizedFontText>();
            if (fontText != null)
            {
                fontText.ForceRefresh();
            }
            else
            {
                text.RefreshText();
            }
        }
    }

    private void OnStarAnimationCompleted()
    {
        if (m_HasCompletedAllStars)    // if the user just completed all the stars
        {
            // If the confetti asset fails to load, the payoff is skipped and the flow goes on at
            // once.
            m_Confetti = RecipeAssetsLoader.LoadAssetItem<ConfettiMaker>("ConfettiMaker", "Confetti");
            if (m_Confetti != null)
            {
                // Parented to the view so it is torn down with it; OnDestroy also ends and
                // destroys it explicitly.
                m_Confetti.transform.parent = this.transform;
                m_Confetti.Begin();
                AudioManager.Instance.PlayPayoffSFX(true);
                m_PayoffTimer = 0f;
                m_IsPlayingConfetti = true;
                VOController.Instance.PlayVO(new VOController.sVOInfo(FIVE_STAR_PAYOFF_VO_PATH, string.Empty, false, true));
            }
            else
            {
                OnPayoffEnded();
            }
        }
        else
        {
            TryChartboostBackToMenu();
        }
    }

    private void OnPayoffEnded()
    {
        m_IsPlayingConfetti = false;

        if (m_Confetti != null)
        {
            m_Confetti.End();
            // The ad is tried only when confetti actually ran; on a failed load OnPayoffEnded
            // tries none.
            TryChartboostBackToMenu();
        }

        StartPulsingParentsCorner();
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (m_PrivacyButton.IsFired(subject, args))
        {
            if (BudgeInternetReachability.Instance.IsInternetReachable)
            {
                NativeWebViewManager.NativeWebViewShowView("http://www.studio.example/?p=privacy&hide_topbar=yes");
            }
            else
            {
                GenericFunctions.Instance.ShowNoWifiPopup();
            }
        }
        else if (m_BudgeClubButton.IsFired(subject, args))
        {
            AudioManager.Instance.StopMusic(true);
            MoreAppsManager.Instance.HideMoreAppsButton();

            Telemetry.ParentPageClicked("Homescreen");
            GenericFunctions.Instance.GoToParentPage();
        }
        else if (m_KidGallery.IsFired(subject, args))
        {
            FlowManager.Instance.TriggerAction("GO_TO_KIDGALLERY", null, null);
        }
    }

    public override bool OnTriggerAction(string action, Dictionary<string, object> parameters)
    {
        if (action == "ANDROID_BACK_BUTTON")
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Android back sends the app to the background instead of leaving the menu; returning
            // true marks the action as handled for every action.
            activity.Call<bool>("moveTaskToBack", true);
        }
        return true;
    }

    private void TryChartboostBackToMenu()
    {
        // Only a return from the final scene can show this interstitial.
        if (m_PreviousScene == "FINAL")
        {
            // The first recipe ever finished never shows an ad; it only sets the flag.
            if (!SaveManager.Instance.HasFinishedFirstRecepie)
            {
                SaveManager.Instance.HasFinishedFirstRecepie = true;
                return;
            }

            int frequency = ConfigurationManager.Instance.GetIntValue(BACK_TO_MENU_MAX_COUNT, 0);
            // Example: frequency 3 with playthrough 4 gives remainder 1, so a user with purchases
            // skips the ad; on playthroughs 3, 6 and 9 the ad is always tried.
            if (frequency != 0 && SaveManager.Instance.NumberOfPlaythroughs % frequency != 0)
            {
                if (InAppStoreController.Instance.HasUserPurchasedProducts())
                {
                    return;
                }
            }

            TryShowInterstitial("MainMenu2");
        }
    }

    private void TryShowInterstitial(string location)
    {
        CBWrapper.ShowInterstitial(location);
    }
}
