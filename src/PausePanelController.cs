/*
 * Slides a shared pause panel container in and out of view and owns its lifetime. Instance finds
 * or creates a scene object named PausePanelController and attaches this component. Awake then
 * finds or instantiates the container, records its local position as the shown position and hides
 * it at once. Show and Hide animate the container between that position and one SLIDE_OFFSET above
 * it, stopping any running slide first, and keep the panel's first UIButton disabled while it
 * moves. Destroying the controller destroys the container and clears the singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class PausePanelController : MonoBehaviour
{
    #region Consts
    private const string PAUSE_PANEL_PREFAB_PATH = "Prefabs/GameScene/";
    private const string PAUSE_PANEL_PREFAB_NAME = "PausePanelContainer";
    /// <summary>
    /// Slide time in seconds, used by both Show and Hide.
    /// </summary>
    private const float SLIDE_DURATION = 0.3f;
    #endregion Consts

    #region Members
    /// <summary>
    /// The hidden position is the shown position plus this offset: a panel shown at (0, 0, 0) is
    /// hidden at (0, 150, 0).
    /// </summary>
    private Vector3 SLIDE_OFFSET = new Vector3(0f, +150f, 0f);
    private Vector3 m_DefaultPosition = new Vector3();
    private InterpolationAnimation m_Animation;

    private GameObject m_PausePanelContainer;
    /// <summary>
    /// Filled once in Awake from the container's children; it stays empty when no container was
    /// found.
    /// </summary>
    private List<LocalizedText> m_LocalizedText = new List<LocalizedText>();
    private UIButton m_PauseUIButton;
    #endregion Members

    #region Singleton Setup
    private static PausePanelController m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    public static PausePanelController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Lookup is by object name, so an existing scene object named PausePanelController
                // is reused rather than a second one created.
                GameObject sceneRoot = GameObject.Find("PausePanelController");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("PausePanelController");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<PausePanelController>(); //Takes the script attached to the found object
                }

                // Reached both for a newly created object and for a found object that lacks the
                // component.
                if (m_Instance == null) //If not found
                {
                    m_Instance = sceneRoot.AddComponent<PausePanelController>();  //Add new script to parent object
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // A container already in the scene is used first. Only when none exists is the prefab
        // loaded from Resources and instantiated.
        m_PausePanelContainer = GameObject.Find(PAUSE_PANEL_PREFAB_NAME);
        if (m_PausePanelContainer == null)
        {
            GameObject prefab = Resources.Load(PAUSE_PANEL_PREFAB_PATH + PAUSE_PANEL_PREFAB_NAME) as GameObject;
            if (prefab != null)
            {
                m_PausePanelContainer = Instantiate(prefab) as GameObject;
            }
        }
        if (null != m_PausePanelContainer)
        {
            // The starting local position becomes the shown position that IsHidden, Show and Hide
            // all measure against.
            m_DefaultPosition = m_PausePanelContainer.transform.localPosition;

            LocalizedText[] localTexts = m_PausePanelContainer.GetComponentsInChildren<LocalizedText>();
            foreach (LocalizedText localText in localTexts)
            {
                m_LocalizedText.Add(localText);
            }
        }
        // Awake always ends with the panel hidden, moved up by SLIDE_OFFSET and deactivated.
        HideImmediately();
    }

    /// <summary>
    /// OnDestroy this instance.
    /// </summary>
    void OnDestroy()
    {
        // Clearing the static reference lets the next Instance access build a new controller.
        m_Instance = null;
        if (m_PausePanelContainer != null)
        {
            GameObject.Destroy(m_PausePanelContainer);
            m_PausePanelContainer = null;
        }
    }
    #endregion MonoBehaviour

    #region Public Methods

    /// <summary>
    /// Determines if panel is hidden
    /// </summary>
    /// <returns></returns>
    public bool IsHidden()
    {
        // Any position other than the shown one counts as hidden, including every point during a
        // Show or Hide slide.
        return m_PausePanelContainer.transform.localPosition != m_DefaultPosition;
    }

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
        if (null == m_PausePanelContainer)
        {
            return;
        }

        if (null != m_Animation)
        {
            // A running slide is stopped before a new one starts, so Show and Hide can interrupt
            // each other.
            m_Animation.StopAnimation(true);
            m_Animation = null;
        }

        var targetPosition = m_DefaultPosition + SLIDE_OFFSET;
        // The pause button stays disabled after hiding; only OnPanelOpened turns it back on.
        EnablePauseButton(false);
        // The rotation and scale targets come from this controller's own transform, not from the
        // container's.
        m_Animation = InterpolationAnimation.InterpolateObject(m_PausePanelContainer,
            targetPosition,
            transform.localEulerAngles,
            transform.localScale,
            SLIDE_DURATION,
            InterpolationAnimation.EaseInOutType.Quad,
            OnPanelClosed);
        // The interpolation is flagged local, to match m_DefaultPosition, which is a local
        // position.
        m_Animation._IsLocal = true;
        m_Animation.StartAnimation();
    }

    /// <summary>
    /// Show this instance.
    /// </summary>
    public void Show()
    {
        // #766. Need to refresh the text.
        UpdateLocalizedText();

        // Texts are refreshed before this check. With no container the text list is empty, so that
        // refresh did nothing.
        if (null == m_PausePanelContainer)
        {
            return;
        }

        if (null != m_Animation)
        {
            m_Animation.StopAnimation(true);
            m_Animation = null;
        }

        // The container is activated before it slides in, because OnPanelClosed deactivates it.
        m_PausePanelContainer.SetActive(true);
        EnablePauseButton(false);
        m_Animation = InterpolationAnimation.InterpolateObject(m_PausePanelContainer,
            m_DefaultPosition,
            transform.localEulerAngles,
            transform.localScale,
            SLIDE_DURATION,
            InterpolationAnimation.EaseInOutType.Quad,
            OnPanelOpened);
        m_Animation._IsLocal = true;
        m_Animation.StartAnimation();
    }

    /// <summary>
    /// Hide this instance inmediately.
    /// </summary>
    public void HideImmediately()
    {
        if (null == m_PausePanelContainer)
        {
            return;
        }

        var targetPosition = m_DefaultPosition + SLIDE_OFFSET;
        m_PausePanelContainer.transform.localPosition = targetPosition;
        // Calling the close handler directly skips the animation but still clears m_Animation and
        // deactivates the container.
        OnPanelClosed(m_PausePanelContainer);
    }

    /// <summary>
    /// Updates the localized text.
    /// </summary>
    public void UpdateLocalizedText()
    {
        // Need to update visible texts.
        foreach (LocalizedText localText in m_LocalizedText)
        {
            // Texts that have a LocalizedFontText component refresh through it; all others refresh
            // themselves.
            var fontText = localText.GetComponent<LocalizedFontText>();
            if (fontText != null)
            {
                fontText.ForceRefresh();
            }
            else
            {
                localText.RefreshText();
            }
        }
    }
    #endregion Public Methods
    #region Event Handlers
    /// <summary>
    /// Raises animation complete event.
    /// </summary>
    /// <param name="animatedObject">Animated object.</param>
    protected void OnPanelOpened(GameObject animatedObject)
    {
        // Clearing m_Animation marks that no slide is running, so the next Show or Hide has
        // nothing to stop.
        m_Animation = null;
        EnablePauseButton(true);
    }

    /// <summary>
    /// Raises animation complete event.
    /// </summary>
    /// <param name="animatedObject">Animated object.</param>
    protected void OnPanelClosed(GameObject animatedObject)
    {
        m_Animation = null;
        // The container is deactivated only once it has slid fully out.
        animatedObject.SetActive(false);
    }
    #endregion
    protected virtual void EnablePauseButton(bool enable)
    {
        // The button is looked up on first use and cached; it is the first UIButton found under
        // the container.
        if (m_PauseUIButton == null && m_PausePanelContainer != null)
        {
            m_PauseUIButton = m_PausePanelContainer.GetComponentInChildren<UIButton>();
        }
        if (m_PauseUIButton != null)
        {
            m_PauseUIButton.m_IsEnabled = enable;
        }
    }
}
