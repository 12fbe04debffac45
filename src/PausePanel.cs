/*
 * Pause side panel for the recipe scene. Opening pauses play through PauseManager, shows an
 * overlay, refreshes the current special order and hides the more-apps button where the step
 * allows it. Closing or hiding removes the overlay, restores the more-apps button and sets up the
 * voice-over window. The navigation buttons set IsPreviousButtonPressed or IsHomeButtonPressed
 * before notifying observers, and those flags decide whether closing also sends CONTINUE_NOTIFY.
 * Start builds a special order item when none is assigned.
 */
using UnityEngine;

/// <summary>
/// Side panel that pauses play while open. Destroying it resumes play. It fires OPENING_NOTIFY as it
/// opens, PRESSED_NOTIFY when a navigation button is pressed and CONTINUE_NOTIFY when closed to continue.
/// </summary>
public class PausePanel : SidePanel
{
    public enum ePanelEvent
    {
        PRESSED_NOTIFY,
        OPENING_NOTIFY,
        CONTINUE_NOTIFY
    }

    #region FriendsOrders
    /// <summary>
    /// Horizontal shift used in Start once the previous button is hidden: the home button moves 75
    /// units left and the voice-over button 75 units right.
    /// </summary>
    public static readonly Vector3 NO_PREVIOUS_OFFSET = new Vector3(75.0f, 0.0f, 0.0f);
    const string ORDER_INTRO_VO_PATH = "FriendsOrders/SSCSS_Orders01";
    const string ORDER_HINT_VO_PATH = "FriendsOrders/SSCSS_Order_hint";
    #endregion

    public UIButton m_PreviousButton;
    public SpecialOrderItem m_SpecialOrderItem;

    public bool IsPreviousButtonPressed { get; set; }

    public GameObject m_Overlay;
    public SidePanel m_OpenButtonPanel;

    public bool IsHomeButtonPressed { get; set; }
    public UIButton m_HomeButton;
    public UIButton m_VoiceOverButton;

    private SpecialOrder m_SpecialOrder;

    public AudioClip m_OpenClip;
    public AudioClip m_CloseClip;

    #region Implementation of SidePanel
    protected override void Start()
    {
        base.Start();

        if (null != m_Overlay)
        {
            // The overlay starts hidden and is shown only from OnPreOpen.
            m_Overlay.SetActive(false);
        }

        if (null != m_OpenButtonPanel)
        {
            // The open-button panel opens, with its sound, as soon as this panel starts.
            m_OpenButtonPanel.Open();
            AudioManager.Instance.PlaySFX(m_OpenClip);
        }

        if (null == m_SpecialOrderItem)
        {
            // With no item assigned, one is loaded and filled from the recipe's current special
            // order. It is then parented under this panel with zero local position and rotation
            // and a scale of one.
            m_SpecialOrderItem = RecipeAssetsLoader.LoadAssetItem<SpecialOrderItem>("SpecialOrderItem", string.Empty);
            m_SpecialOrderItem.UpdateItem(RecipeManager.Instance.Recipe.CurrentSpecialOrder, true);
            m_SpecialOrderItem.transform.parent = transform;
            m_SpecialOrderItem.transform.localPosition = Vector3.zero;
            m_SpecialOrderItem.transform.localEulerAngles = Vector3.zero;
            m_SpecialOrderItem.transform.localScale = Vector3.one;
        }


        #region FriendsOrders
        // The previous button is always hidden here, and the offset moves the two remaining
        // buttons in world position.
        m_PreviousButton.gameObject.SetActive(false);
        m_HomeButton.transform.position -= NO_PREVIOUS_OFFSET;
        m_VoiceOverButton.transform.position += NO_PREVIOUS_OFFSET;

        VOController.Instance.PlayVO(
            new VOController.sVOInfo(ORDER_INTRO_VO_PATH,
            string.Empty, false, true));
        VOController.Instance.PlayVO(
            new VOController.sVOInfo(ORDER_HINT_VO_PATH,
            string.Empty, true, false));
        #endregion
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Resume runs only while a PauseManager instance exists.
        if (!PauseManager.IsInstanceNull)
        {
            PauseManager.Instance.Resume();
        }
    }

    #region Implementation of IObserver
    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        // The previous button is checked first, so one event sets at most one of the two flags.
        if (null != m_PreviousButton && m_PreviousButton.IsFired(subject, args))
        {
            IsPreviousButtonPressed = true;
            OnNavigationButtonClicked();
        }
        else if (null != m_HomeButton && m_HomeButton.IsFired(subject, args))
        {
            IsHomeButtonPressed = true;
            OnNavigationButtonClicked();
        }
    }
    #endregion

    public override void Close()
    {
        // The close sound plays only when the panel is not already closed, so repeated Close calls
        // stay silent.
        if (m_State != eState.CLOSED)
        {
            AudioManager.Instance.PlaySFX(m_CloseClip);
        }

        base.Close();
    }

    public void UpdateSpecialOrderItem()
    {
        if (m_SpecialOrderItem != null)
        {
            // The special order is fetched once and cached. Later calls reuse it and only refresh
            // its progress.
            if (m_SpecialOrder == null)
            {
                m_SpecialOrder = RecipeManager.Instance.Recipe.CurrentSpecialOrder;
            }

            if (m_SpecialOrder != null)
            {
                m_SpecialOrder.UpdateRequestAccomplishment();
                m_SpecialOrderItem.UpdateItem(m_SpecialOrder, true);
            }
            // The item is shown only when a special order exists.
            m_SpecialOrderItem.gameObject.SetActive(m_SpecialOrder != null);
        }
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Play is paused before observers receive OPENING_NOTIFY.
        PauseManager.Instance.Pause();
        NotifyObservers(ePanelEvent.OPENING_NOTIFY);
        UpdateSpecialOrderItem();
        if (null != m_Overlay)
        {
            m_Overlay.SetActive(true);
        }

        var step = RecipeManager.Instance.GetCurrentRecipeStep();
        // The more-apps button is hidden here and shown again in OnPostClose, in both places only
        // when the current recipe step allows it.
        if (step != null && step.CanShowMoreApps)
        {
            MoreAppsManager.Instance.HideMoreAppsButton();
        }
    }

    protected override void OnPreHide()
    {
        base.OnPreHide();

        // Hiding runs the same teardown as closing, including the CONTINUE_NOTIFY check.
        OnPostClose();
    }

    protected override void OnPostClose()
    {
        base.OnPostClose();

        // With voice-over and sound effects off, the VO window is removed; otherwise it is created
        // again.
        if (!SaveManager.Instance.IsVOSFXOn)
        {
            VOController.Instance.RemoveWindow(true, false);
        }
        else
        {
            VOController.Instance.CreateWindow(false);
        }
        if (null != m_Overlay)
        {
            m_Overlay.SetActive(false);
        }

        var step = RecipeManager.Instance.GetCurrentRecipeStep();
        if (step != null && step.CanShowMoreApps)
        {
            MoreAppsManager.Instance.ShowMoreAppsButton("InGame", null, 0f);
        }

        // CONTINUE_NOTIFY is sent only when neither navigation flag is set. This class never
        // clears the flags, so once one is set it also suppresses the notice on later closes.
        if (!IsPreviousButtonPressed && !IsHomeButtonPressed)
        {
            NotifyObservers(ePanelEvent.CONTINUE_NOTIFY);
        }
    }
    #endregion

    protected virtual void OnNavigationButtonClicked()
    {
        NotifyObservers(ePanelEvent.PRESSED_NOTIFY);
    }
}
