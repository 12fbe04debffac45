using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The touch area of a scroll list (its collider). It follows a finger that lands on the area and
/// reports the drag to its listeners: the list's ScrollItemController and its ItemManager. It watches
/// the device's touches itself rather than taking them from the TouchManager, so the buttons of the
/// list (which swallow their touches) still get their taps while a drag scrolls the list.
/// </summary>
public class ScrollTouchController : MonoBehaviour
{
    #region Members
    internal Action<ScrollTouchController> m_OnTouchBegin;
    internal Action<ScrollTouchController> m_OnTouchMove;
    internal Action<ScrollTouchController> m_OnTouchEnd;

    private bool m_IsTouching = false;
    private int m_FingerId;
    private Vector3 m_TouchPosition;
    private Vector3 m_DeltaPosition;
    private float m_DeltaTime;
    #endregion Members

    #region Properties
    /// <summary>
    /// World movement of the finger since the last report, and the seconds it took.
    /// </summary>
    internal Vector3 DeltaPosition
    {
        get { return m_DeltaPosition; }
    }

    internal float DeltaTime
    {
        get { return m_DeltaTime; }
    }
    #endregion Properties

    #region MonoBehaviour
    void Update()
    {
        if (m_IsTouching)
        {
            FollowTouch();
        }
        else
        {
            FindTouch();
        }
    }
    #endregion MonoBehaviour

    #region Private Methods
    /// <summary>
    /// Takes the first touch that begins over the area's enabled collider.
    /// </summary>
    private void FindTouch()
    {
        Collider area = GetComponent<Collider>();
        if (area == null || !area.enabled)
        {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase != TouchPhase.Began)
            {
                continue;
            }

            Vector3 position = ToWorld(touch.position);
            Bounds bounds = area.bounds;
            if (position.x >= bounds.min.x && position.x <= bounds.max.x && position.y >= bounds.min.y && position.y <= bounds.max.y)
            {
                m_IsTouching = true;
                m_FingerId = touch.fingerId;
                m_TouchPosition = position;
                m_DeltaPosition = Vector3.zero;
                m_DeltaTime = 0f;
                if (m_OnTouchBegin != null)
                {
                    m_OnTouchBegin(this);
                }
                return;
            }
        }
    }

    private void FollowTouch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.fingerId != m_FingerId)
            {
                continue;
            }

            Vector3 position = ToWorld(touch.position);
            m_DeltaPosition = position - m_TouchPosition;
            m_DeltaTime = Time.deltaTime;
            m_TouchPosition = position;
            if (m_DeltaPosition != Vector3.zero && m_OnTouchMove != null)
            {
                m_OnTouchMove(this);
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                EndTouch();
            }
            return;
        }

        // The finger is gone.
        EndTouch();
    }

    private void EndTouch()
    {
        m_IsTouching = false;
        if (m_OnTouchEnd != null)
        {
            m_OnTouchEnd(this);
        }
    }

    private Vector3 ToWorld(Vector2 screenPosition)
    {
        Vector3 position = new Vector3(screenPosition.x, screenPosition.y, 0f);
        Camera camera = Camera.main;
        return (camera != null) ? camera.ScreenToWorldPoint(position) : position;
    }
    #endregion Private Methods
}
