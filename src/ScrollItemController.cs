using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list: lays its items (ScrollData) out in a row from its own position, m_ItemSpacing apart,
/// scrolls them with the finger on its ScrollTouchController, glides on after a release while slowing
/// by Decceleration, then snaps to the nearest item. That item becomes the selected one and the
/// list's listeners hear of the snap.
/// </summary>
public class ScrollItemController : MonoBehaviour
{
    #region Consts
    private const float DEFAULT_DECCELERATION = 1500f;
    private const float SNAP_DURATION = 0.25f;
    /// <summary>
    /// A finger held still this long before lifting releases the list without a glide.
    /// </summary>
    private const float HOLD_STOPS_GLIDE_DELAY = 0.1f;
    #endregion Consts

    #region Members
    public ScrollData m_ScrollData = new ScrollData();
    /// <summary>
    /// The touch area; when none is set, the first one on this object or under it.
    /// </summary>
    public ScrollTouchController m_ScrollTouchController;
    /// <summary>
    /// Distance, in world units, between two items.
    /// </summary>
    public float m_ItemSpacing = 300f;
    /// <summary>
    /// Items run down the screen instead of across it.
    /// </summary>
    public bool m_IsVertical = false;

    internal Action<ScrollDataItem> m_OnItemSnap;

    private float m_Decceleration = DEFAULT_DECCELERATION;
    /// <summary>
    /// How far the list has scrolled: 0 shows the first item at the list's position, one spacing the
    /// second, and so on.
    /// </summary>
    private float m_Offset = 0f;
    private float m_Velocity = 0f;
    private bool m_IsDragging = false;
    private float m_LastMoveTime;
    private bool m_IsSnapping = false;
    private float m_SnapStart;
    private float m_SnapElapsed;
    private int m_SnapIndex;
    private int m_SelectedIndex = 0;
    #endregion Members

    #region Properties
    /// <summary>
    /// How fast a released list slows down, in world units per second squared.
    /// </summary>
    public float Decceleration
    {
        set { m_Decceleration = value; }
    }

    public ScrollData ScrollData
    {
        get { return m_ScrollData; }
    }

    /// <summary>
    /// The touch area this list follows (to find it once started).
    /// </summary>
    internal ScrollTouchController TouchController
    {
        get { return m_ScrollTouchController; }
    }
    #endregion Properties

    #region MonoBehaviour
    void Awake()
    {
        if (m_ScrollTouchController == null)
        {
            m_ScrollTouchController = GetComponentInChildren<ScrollTouchController>();
        }
    }

    void Start()
    {
        if (m_ScrollTouchController != null)
        {
            m_ScrollTouchController.m_OnTouchBegin += OnTouchBegin;
            m_ScrollTouchController.m_OnTouchMove += OnTouchMove;
            m_ScrollTouchController.m_OnTouchEnd += OnTouchEnd;
        }
        LayoutItems();
    }

    void OnDestroy()
    {
        if (m_ScrollTouchController != null)
        {
            m_ScrollTouchController.m_OnTouchBegin -= OnTouchBegin;
            m_ScrollTouchController.m_OnTouchMove -= OnTouchMove;
            m_ScrollTouchController.m_OnTouchEnd -= OnTouchEnd;
        }
    }

    void Update()
    {
        if (m_IsDragging)
        {
            if (Time.time - m_LastMoveTime > HOLD_STOPS_GLIDE_DELAY)
            {
                m_Velocity = 0f;
            }
            return;
        }

        if (m_IsSnapping)
        {
            UpdateSnap();
        }
        else if (m_Velocity != 0f)
        {
            UpdateGlide();
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Scrolls straight to the item; it becomes the selected one.
    /// </summary>
    public void SnapToItem(int index)
    {
        if (index < 0 || index >= m_ScrollData.m_ComponentList.Count)
        {
            return;
        }

        m_Velocity = 0f;
        m_IsSnapping = false;
        m_Offset = index * m_ItemSpacing;
        LayoutItems();
        OnSnapped(index);
    }

    /// <summary>
    /// The item the list rests on; null for an empty list.
    /// </summary>
    public ScrollDataItem GetSelectedComponent()
    {
        if (m_SelectedIndex < 0 || m_SelectedIndex >= m_ScrollData.m_ComponentList.Count)
        {
            return null;
        }
        return m_ScrollData.m_ComponentList[m_SelectedIndex];
    }
    #endregion Public Methods

    #region Touch
    private void OnTouchBegin(ScrollTouchController touchController)
    {
        m_IsDragging = true;
        m_IsSnapping = false;
        m_Velocity = 0f;
        m_LastMoveTime = Time.time;
    }

    private void OnTouchMove(ScrollTouchController touchController)
    {
        // The items follow the finger: a finger moving left scrolls on to the next items.
        float delta = AlongAxis(touchController.DeltaPosition);
        SetOffset(m_Offset - delta);
        m_LastMoveTime = Time.time;
        if (touchController.DeltaTime > 0f)
        {
            m_Velocity = -delta / touchController.DeltaTime;
        }
    }

    private void OnTouchEnd(ScrollTouchController touchController)
    {
        m_IsDragging = false;
        if (m_Velocity == 0f)
        {
            StartSnap();
        }
    }
    #endregion Touch

    #region Private Methods
    private void UpdateGlide()
    {
        float speed = Mathf.Abs(m_Velocity) - m_Decceleration * Time.deltaTime;
        m_Velocity = (speed > 0f) ? Mathf.Sign(m_Velocity) * speed : 0f;
        if (!SetOffset(m_Offset + m_Velocity * Time.deltaTime))
        {
            // The end of the list stops the glide.
            m_Velocity = 0f;
        }

        if (m_Velocity == 0f)
        {
            StartSnap();
        }
    }

    private void StartSnap()
    {
        int count = m_ScrollData.m_ComponentList.Count;
        if (count == 0)
        {
            return;
        }

        m_SnapIndex = (m_ItemSpacing > 0f) ? Mathf.RoundToInt(m_Offset / m_ItemSpacing) : 0;
        m_SnapIndex = Mathf.Clamp(m_SnapIndex, 0, count - 1);
        m_SnapStart = m_Offset;
        m_SnapElapsed = 0f;
        m_IsSnapping = true;
    }

    private void UpdateSnap()
    {
        m_SnapElapsed += Time.deltaTime;
        float ratio = Mathf.Clamp01(m_SnapElapsed / SNAP_DURATION);
        // Eases out: fast at first, settling on the item.
        float eased = 1f - (1f - ratio) * (1f - ratio);
        SetOffset(Mathf.Lerp(m_SnapStart, m_SnapIndex * m_ItemSpacing, eased));

        if (ratio >= 1f)
        {
            m_IsSnapping = false;
            OnSnapped(m_SnapIndex);
        }
    }

    private void OnSnapped(int index)
    {
        m_SelectedIndex = index;
        if (m_OnItemSnap != null)
        {
            m_OnItemSnap(m_ScrollData.m_ComponentList[index]);
        }
    }

    /// <summary>
    /// Scrolls to an offset kept within the list; false when it had to be held at an end.
    /// </summary>
    private bool SetOffset(float offset)
    {
        float maxOffset = Mathf.Max(0f, (m_ScrollData.m_ComponentList.Count - 1) * m_ItemSpacing);
        m_Offset = Mathf.Clamp(offset, 0f, maxOffset);
        LayoutItems();
        return m_Offset == offset;
    }

    private void LayoutItems()
    {
        List<ScrollDataItem> items = m_ScrollData.m_ComponentList;
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i].m_ToBeDisplayed;
            if (item == null)
            {
                continue;
            }

            float distance = i * m_ItemSpacing - m_Offset;
            Vector3 position = transform.position;
            if (m_IsVertical)
            {
                position.y -= distance;
            }
            else
            {
                position.x += distance;
            }
            // Each item keeps its own depth.
            position.z = item.transform.position.z;
            item.transform.position = position;
        }
    }

    private float AlongAxis(Vector3 vector)
    {
        // Down the screen counts as forward for a vertical list.
        return m_IsVertical ? -vector.y : vector.x;
    }
    #endregion Private Methods
}
