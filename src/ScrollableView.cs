using System;
using UnityEngine;

/// <summary>
/// Scrolls a content vertically when the player drags inside this object's collider. The content
/// starts at its top and goes up until its bottom reaches the bottom of the collider.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ScrollableView : MonoBehaviour, ITouchable
{
    #region Editor

    /// <summary>
    /// The object that moves.
    /// </summary>
    public Transform m_Content;

    /// <summary>
    /// Its bounds are the whole content, seen or not.
    /// </summary>
    public Collider m_ContentBounds;

    #endregion

    #region Members

    private TouchableComponent m_TouchableComponent;
    private Vector3 m_StartPosition;
    private bool m_IsStartPositionSet = false;
    private float m_ScrollRange = 0;
    private float m_ScrollOffset = 0;
    private float m_LastTouchY;

    #endregion

    #region MonoBehaviour

    void Start()
    {
        m_TouchableComponent = new TouchableComponent(this);
        m_TouchableComponent.RegisterTouchComponent(TouchHandler.Priority.Medium);
    }

    void OnDestroy()
    {
        if (m_TouchableComponent != null)
        {
            m_TouchableComponent.UnregisterTouchComponent();
            m_TouchableComponent = null;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Measures the content again and brings it back to its top.
    /// </summary>
    public void Refresh()
    {
        // The content's position when first measured is its top.
        if (!m_IsStartPositionSet)
        {
            m_StartPosition = m_Content.localPosition;
            m_IsStartPositionSet = true;
        }

        float viewHeight = collider.bounds.size.y;
        float contentHeight = m_ContentBounds.bounds.size.y;
        m_ScrollRange = Math.Max(0, contentHeight - viewHeight);

        ScrollTo(0);
    }

    private void ScrollTo(float offset)
    {
        m_ScrollOffset = Mathf.Clamp(offset, 0, m_ScrollRange);
        m_Content.localPosition = m_StartPosition + new Vector3(0, m_ScrollOffset, 0);
    }

    private float GetTouchWorldY(TouchEvent evt)
    {
        return CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0)).y;
    }

    #endregion

    #region ITouchable

    public bool OnTouchBegan(TouchEvent evt)
    {
        m_LastTouchY = GetTouchWorldY(evt);
        return true;
    }

    /// <summary>
    /// The content follows the finger up and down, within its scroll range.
    /// </summary>
    public void OnTouchMoved(TouchEvent evt)
    {
        float touchY = GetTouchWorldY(evt);
        ScrollTo(m_ScrollOffset + (touchY - m_LastTouchY));
        m_LastTouchY = touchY;
    }

    public void OnTouchEnded(TouchEvent evt)
    {
    }

    #endregion
}
