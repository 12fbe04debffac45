using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a scroll list of items: hears its snaps and its touches (OnItemSnap, OnScrollTouchBegin,
/// OnScrollTouchMove, for subclasses to act on) and listens to the buttons inside its items, so a
/// subclass's OnNotify gets their clicks.
/// </summary>
public class ItemManager : SubjectObserver
{
    #region Members
    /// <summary>
    /// The list; when none is set, the first one on this object or under it.
    /// </summary>
    public ScrollItemController m_ScrollItemController;

    private ScrollTouchController m_ScrollTouchController;
    private List<UIButton> m_ItemButtons = new List<UIButton>();
    #endregion Members

    #region MonoBehaviour
    protected override void Start()
    {
        base.Start();

        if (m_ScrollItemController == null)
        {
            m_ScrollItemController = GetComponentInChildren<ScrollItemController>();
        }
        if (m_ScrollItemController == null)
        {
            return;
        }

        m_ScrollItemController.m_OnItemSnap += OnItemSnap;

        m_ScrollTouchController = m_ScrollItemController.TouchController;
        if (m_ScrollTouchController != null)
        {
            m_ScrollTouchController.m_OnTouchBegin += OnScrollTouchBegin;
            m_ScrollTouchController.m_OnTouchMove += OnScrollTouchMove;
        }

        foreach (ScrollDataItem item in m_ScrollItemController.ScrollData.m_ComponentList)
        {
            if (item.m_ToBeDisplayed == null)
            {
                continue;
            }
            foreach (UIButton button in item.m_ToBeDisplayed.GetComponentsInChildren<UIButton>())
            {
                button.RegisterObserver(this);
                m_ItemButtons.Add(button);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_ScrollItemController != null)
        {
            m_ScrollItemController.m_OnItemSnap -= OnItemSnap;
        }
        if (m_ScrollTouchController != null)
        {
            m_ScrollTouchController.m_OnTouchBegin -= OnScrollTouchBegin;
            m_ScrollTouchController.m_OnTouchMove -= OnScrollTouchMove;
        }
        foreach (UIButton button in m_ItemButtons)
        {
            if (button != null)
            {
                button.UnregisterObserver(this);
            }
        }
        m_ItemButtons.Clear();
    }
    #endregion MonoBehaviour

    #region Scroll Events
    /// <summary>
    /// The list came to rest on this item.
    /// </summary>
    protected virtual void OnItemSnap(ScrollDataItem dataItem)
    {
    }

    protected virtual void OnScrollTouchBegin(ScrollTouchController scrollTouchController)
    {
    }

    protected virtual void OnScrollTouchMove(ScrollTouchController scrollTouchController)
    {
    }
    #endregion Scroll Events
}
