using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A touchable button. It takes a touch that starts over its collider and tells its observers what the
/// finger does (ButtonComponent.ButtonState): PRESSED; then ROLLOUT if the finger leaves the collider
/// or drags away; or, on a release over the collider, RELEASED, CLICKED and UP, TAPPED when the press
/// was short, and last eButtonEvent.ON_CLICK_NOTIFY. A disabled button (m_IsEnabled false) or a hidden
/// one takes no touch.
/// </summary>
public class UIButton : Subject, ITouchable
{
    #region Consts
    /// <summary>
    /// A press released within this many seconds is also a tap.
    /// </summary>
    private const float TAP_MAX_DURATION = 0.3f;
    /// <summary>
    /// A finger that moves this far (world units) from where it pressed is dragging, not clicking: the
    /// press ends with ROLLOUT, so a drag across a scroll list fires none of its buttons.
    /// </summary>
    private const float DRAG_CANCEL_DISTANCE = 30f;
    #endregion Consts

    #region Members
    /// <summary>
    /// Tells buttons apart for an observer that listens to several of them.
    /// </summary>
    public int m_UIButtonID;
    public bool m_IsEnabled = true;
    /// <summary>
    /// A flow action the button triggers itself when clicked (for a view that doesn't listen to it).
    /// </summary>
    public string m_FlowAction;

    private TouchableComponent m_TouchableComponent;
    private bool m_IsPressed = false;
    private Vector2 m_PressPosition;
    private float m_PressTime;
    #endregion Members

    #region MonoBehaviour
    void Start()
    {
        m_TouchableComponent = new TouchableComponent(this);
        m_TouchableComponent.RegisterTouchComponent(TouchHandler.Priority.Medium);
        // A touch taken by a button goes to nothing under it.
        m_TouchableComponent.getTouchHandler().m_swallowsTouches = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_TouchableComponent != null)
        {
            m_TouchableComponent.UnregisterTouchComponent();
            m_TouchableComponent = null;
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Shows or hides the button's object.
    /// </summary>
    public void SetActive(bool active)
    {
        if (!active)
        {
            m_IsPressed = false;
        }
        gameObject.SetActive(active);
    }

    /// <summary>
    /// True when this button sends PRESSED.
    /// </summary>
    public bool IsDown(ISubject subject, object args)
    {
        return ReferenceEquals(subject, this) && args is ButtonComponent.ButtonState && (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.PRESSED;
    }

    /// <summary>
    /// True when this button sends CLICKED (once per click).
    /// </summary>
    public bool IsFired(ISubject subject, object args)
    {
        return ReferenceEquals(subject, this) && args is ButtonComponent.ButtonState && (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.CLICKED;
    }
    #endregion Public Methods

    #region ITouchable
    public bool OnTouchBegan(TouchEvent evt)
    {
        if (!m_IsEnabled || !enabled || !gameObject.activeInHierarchy || !IsOver(evt.position))
        {
            return false;
        }

        m_IsPressed = true;
        m_PressPosition = evt.position;
        m_PressTime = Time.realtimeSinceStartup;
        NotifyObservers(ButtonComponent.ButtonState.PRESSED);
        return true;
    }

    public void OnTouchMoved(TouchEvent evt)
    {
        if (!m_IsPressed)
        {
            return;
        }

        if (!m_IsEnabled || !IsOver(evt.position) || Vector2.Distance(evt.position, m_PressPosition) > DRAG_CANCEL_DISTANCE)
        {
            m_IsPressed = false;
            NotifyObservers(ButtonComponent.ButtonState.ROLLOUT);
        }
    }

    public void OnTouchEnded(TouchEvent evt)
    {
        if (!m_IsPressed)
        {
            return;
        }
        m_IsPressed = false;

        if (!m_IsEnabled || !IsOver(evt.position))
        {
            NotifyObservers(ButtonComponent.ButtonState.ROLLOUT);
            return;
        }

        bool isTap = Time.realtimeSinceStartup - m_PressTime <= TAP_MAX_DURATION;

        // CLICKED comes before UP: a view that reacts to UP (FinalStepView sends the email) must find
        // what a subclass set up on CLICKED (CustomFinalStepView's email result callback).
        NotifyObservers(ButtonComponent.ButtonState.RELEASED);
        NotifyObservers(ButtonComponent.ButtonState.CLICKED);
        NotifyObservers(ButtonComponent.ButtonState.UP);
        if (isTap)
        {
            NotifyObservers(ButtonComponent.ButtonState.TAPPED);
        }
        NotifyObservers(eButtonEvent.ON_CLICK_NOTIFY);
        if (!string.IsNullOrEmpty(m_FlowAction))
        {
            FlowManager.Instance.TriggerAction(m_FlowAction, null, null);
        }
    }
    #endregion ITouchable

    #region Private Methods
    /// <summary>
    /// Whether a touch's screen position lies over the button's enabled collider (x and y only).
    /// </summary>
    private bool IsOver(Vector2 screenPosition)
    {
        Vector3 position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0f));
        Collider buttonCollider = GetComponent<Collider>();
        if (buttonCollider == null || !buttonCollider.enabled)
        {
            return false;
        }

        Bounds bounds = buttonCollider.bounds;
        return position.x >= bounds.min.x && position.x <= bounds.max.x
            && position.y >= bounds.min.y && position.y <= bounds.max.y;
    }
    #endregion Private Methods
}
