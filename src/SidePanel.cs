using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel that slides in (Open) and out (Close). It rests at its prefab position when open and
/// m_ClosedOffset away from it when closed; it starts closed. OnPreOpen runs as it starts opening,
/// OnPostClose once it has slid out; OnPreHide is the hook of a panel hidden without closing (not used
/// by the panel itself). The panel listens to the buttons under it; m_CloseButton closes it. Slides run
/// on unscaled time, so a panel that pauses the game still moves.
/// </summary>
public class SidePanel : SubjectObserver
{
    public enum eState
    {
        CLOSED,
        OPENING,
        OPENED,
        CLOSING,
    }

    #region Members
    /// <summary>
    /// Offset from the open position (local) to the closed one.
    /// </summary>
    public Vector3 m_ClosedOffset = new Vector3(0f, 150f, 0f);
    public float m_SlideDuration = 0.3f;
    /// <summary>
    /// Optional button that closes the panel.
    /// </summary>
    public UIButton m_CloseButton;

    protected eState m_State = eState.CLOSED;

    private Vector3 m_OpenedLocalPosition;
    private InterpolationAnimation m_Animation;
    private List<UIButton> m_Buttons = new List<UIButton>();
    #endregion Members

    #region MonoBehaviour
    protected virtual void Awake()
    {
        m_OpenedLocalPosition = transform.localPosition;
        transform.localPosition = m_OpenedLocalPosition + m_ClosedOffset;
    }

    protected override void Start()
    {
        base.Start();

        foreach (UIButton button in GetComponentsInChildren<UIButton>())
        {
            button.RegisterObserver(this);
            m_Buttons.Add(button);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        foreach (UIButton button in m_Buttons)
        {
            if (button != null)
            {
                button.UnregisterObserver(this);
            }
        }
        m_Buttons.Clear();
    }
    #endregion MonoBehaviour

    #region Implementation of IObserver
    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (null != m_CloseButton && m_CloseButton.IsFired(subject, args))
        {
            Close();
        }
    }
    #endregion Implementation of IObserver

    #region Public Methods
    public void Open()
    {
        if (m_State == eState.OPENED || m_State == eState.OPENING)
        {
            return;
        }

        m_State = eState.OPENING;
        OnPreOpen();
        Slide(m_OpenedLocalPosition, OnOpened);
    }

    public virtual void Close()
    {
        if (m_State == eState.CLOSED || m_State == eState.CLOSING)
        {
            return;
        }

        m_State = eState.CLOSING;
        Slide(m_OpenedLocalPosition + m_ClosedOffset, OnClosed);
    }
    #endregion Public Methods

    #region Hooks
    protected virtual void OnPreOpen()
    {
    }

    protected virtual void OnPreHide()
    {
    }

    protected virtual void OnPostClose()
    {
    }
    #endregion Hooks

    #region Private Methods
    private void Slide(Vector3 localPosition, Action<GameObject> onArrived)
    {
        // A slide the other way is dropped where it is; the new one starts from there.
        if (m_Animation != null)
        {
            m_Animation.StopAnimation(true);
        }

        m_Animation = InterpolationAnimation.InterpolateObject(gameObject, localPosition, transform.localEulerAngles, transform.localScale, m_SlideDuration, InterpolationAnimation.EaseInOutType.Quad, onArrived);
        m_Animation._IsLocal = true;
        m_Animation.StartAnimation();
    }

    private void OnOpened(GameObject panel)
    {
        m_Animation = null;
        m_State = eState.OPENED;
    }

    private void OnClosed(GameObject panel)
    {
        m_Animation = null;
        m_State = eState.CLOSED;
        OnPostClose();
    }
    #endregion Private Methods
}
