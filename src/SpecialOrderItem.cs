using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card of a friend's special order: the order's name and the friend's, a mark shown when all of
/// the order's requests are met, decorations around the card and a star shown once the order is
/// completed.
/// </summary>
public class SpecialOrderItem : MonoBehaviour
{
    #region Consts
    private const float STAR_ANIMATION_DURATION = 0.4f;
    #endregion Consts

    #region Members
    public TextMesh m_OrderNameText;
    public TextMesh m_FriendNameText;
    /// <summary>
    /// Shown when the order's requests are all met.
    /// </summary>
    public GameObject m_AccomplishedMark;
    public List<GameObject> m_Decorations = new List<GameObject>();
    public GameObject m_CompletionStar;

    private SpecialOrder m_SpecialOrder;
    #endregion Members

    #region MonoBehaviour
    void Awake()
    {
        if (m_CompletionStar != null)
        {
            m_CompletionStar.SetActive(false);
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Shows this order; showAccomplishment tells whether its met requests are marked.
    /// </summary>
    public void UpdateItem(SpecialOrder specialOrder, bool showAccomplishment)
    {
        m_SpecialOrder = specialOrder;
        UpdateItem(showAccomplishment);
    }

    /// <summary>
    /// Refreshes the card from its order; showAccomplishment tells whether its met requests are marked.
    /// </summary>
    public void UpdateItem(bool showAccomplishment)
    {
        if (m_SpecialOrder == null)
        {
            return;
        }

        string orderName = LocalizationManager.Instance.GetLocalizedString(m_SpecialOrder.OrderName);
        if (string.IsNullOrEmpty(orderName))
        {
            orderName = m_SpecialOrder.OrderName;
        }

        if (m_OrderNameText != null)
        {
            m_OrderNameText.text = orderName;
        }
        if (m_FriendNameText != null)
        {
            m_FriendNameText.text = m_SpecialOrder.Friend;
        }

        bool isAccomplished = showAccomplishment && m_SpecialOrder.IsAllRequestsAccomplished;
        if (m_AccomplishedMark != null)
        {
            m_AccomplishedMark.SetActive(isAccomplished);
        }

        Debug.Log("Special order: " + orderName + " (" + m_SpecialOrder.Friend + ")" + (isAccomplished ? " - all requests met" : string.Empty));
    }

    public void DisplayDecorations(bool display)
    {
        foreach (GameObject decoration in m_Decorations)
        {
            if (decoration != null)
            {
                decoration.SetActive(display);
            }
        }
    }

    /// <summary>
    /// Pops the completion star in.
    /// </summary>
    public void ShowCompletionStar()
    {
        Debug.Log("Special order completed: " + (m_SpecialOrder != null ? m_SpecialOrder.OrderName : string.Empty));
        if (m_CompletionStar == null)
        {
            return;
        }

        m_CompletionStar.SetActive(true);
        Vector3 scale = m_CompletionStar.transform.localScale;
        m_CompletionStar.transform.localScale = Vector3.zero;
        InterpolationAnimation animation = InterpolationAnimation.InterpolateObject(m_CompletionStar, m_CompletionStar.transform.localPosition, m_CompletionStar.transform.localEulerAngles, scale, STAR_ANIMATION_DURATION, InterpolationAnimation.EaseInOutType.Quad, null);
        animation._IsLocal = true;
        animation.StartAnimation();
    }
    #endregion Public Methods
}
