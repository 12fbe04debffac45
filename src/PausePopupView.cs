/*
 * Runs the pause popup by handing its open and close animations to a pause panel and reacting to
 * that panel's notifications. Continue triggers a CLOSE flow action. A pressed button records a
 * step-navigation choice in the view parameters and then closes. The panel's opening notice runs
 * the base opening. A separate button toggles voice-over and saves the choice.
 */
using UnityEngine;

/*
 * handles the pause and CLOSE triggers in the pause popup
 */

public class PausePopupView : View 
{
    public PausePanel m_PausePanel = null;

    public UIButton m_VoiceOverButton = null;                   // the play button that plays the VO
    public BudgeSprite m_DisableVoiceOverSprite = null;         // the play on/off buggeSprite 

    protected override void Awake()
    {
        SetVoiceOverDisableSprite();
    }

    /// <summary>
    /// Only starts the panel's open animation; the base opening runs later, when the panel sends
    /// its opening notification.
    /// </summary>
    protected override void StartOpeningSequence()
    {
        if (m_PausePanel != null)
        {
            m_PausePanel.Open();
        }
    }

    /// <summary>
    /// Only animates the panel closed; the base closing runs from OnNotify when the panel reports a
    /// press.
    /// </summary>
    protected override void StartClosingSequence()
    {
        if (m_PausePanel != null)
        {
            m_PausePanel.Close();
        }
    }

    /// <summary>
    /// Shows the sprite when voice-over is off; does nothing without a sprite or an audio manager
    /// instance.
    /// </summary>
    private void SetVoiceOverDisableSprite()
    {
        if (null != m_DisableVoiceOverSprite && AudioManager.IsInstanceNull == false)
        {
            if (AudioManager.Instance.IsVOEnabled)
            {
                m_DisableVoiceOverSprite.gameObject.SetActive(false);
            }
            else
            {
                m_DisableVoiceOverSprite.gameObject.SetActive(true);
            }
        }
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (subject is PausePanel)
        {
            if (m_PausePanel == subject && args is PausePanel.ePanelEvent && (PausePanel.ePanelEvent)args == PausePanel.ePanelEvent.CONTINUE_NOTIFY)
            {
                FlowManager.Instance.TriggerAction("CLOSE", null, null);
            }
            else if (m_PausePanel == subject && (PausePanel.ePanelEvent)args == PausePanel.ePanelEvent.PRESSED_NOTIFY)
            {
                if (m_PausePanel.IsPreviousButtonPressed)
                {
                    // Previous wins over home if both are set; with neither set, the popup closes
                    // without a navigation key.
                    m_Parameters.Add("STEP_NAVIGATION_KEY", "PREVIOUS_STEP");
                }
                else if (m_PausePanel.IsHomeButtonPressed)
                {
                    m_Parameters.Add("STEP_NAVIGATION_KEY", "QUIT_STEP");
                }
                base.StartClosingSequence();
            }
            else if (m_PausePanel == subject && (PausePanel.ePanelEvent)args == PausePanel.ePanelEvent.OPENING_NOTIFY)
            {
                base.StartOpeningSequence();
            }
        }
        else if (subject is UIButton && null != m_VoiceOverButton && subject == m_VoiceOverButton && (eButtonEvent)args == eButtonEvent.ON_CLICK_NOTIFY)
        {
            // Saving reads the state that was just toggled, so it must follow EnableVO.
            AudioManager.Instance.EnableVO(!AudioManager.Instance.IsVOEnabled);
            SaveManager.Instance.IsVOSFXOn = AudioManager.Instance.IsVOEnabled;
            SetVoiceOverDisableSprite();
        }
    }
}
