using UnityEngine;

/// <summary>
/// Shows the localized string of localizedKey in a TextArea, which flows it onto as many lines as
/// it needs, and fits the scrolling view around it when there is one.
/// </summary>
public class AutoFlowTextManager : MonoBehaviour
{
    #region Editor

    /// <summary>
    /// Where the text is laid out; when none is set, the TextArea on this object.
    /// </summary>
    public TextArea m_TextArea;

    /// <summary>
    /// Optional view scrolling the text.
    /// </summary>
    public ScrollableView m_ScrollableView;

    #endregion

    #region Members

    protected string localizedKey;

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// The text is set in Start, after every Awake, so subclasses may choose the key in their own
    /// Awake.
    /// </summary>
    protected virtual void Start()
    {
        if (m_TextArea == null)
        {
            m_TextArea = GetComponent<TextArea>();
        }

        m_TextArea.SetText(LocalizationManager.Instance.GetLocalizedString(localizedKey));

        if (m_ScrollableView != null)
        {
            m_ScrollableView.Refresh();
        }
    }

    #endregion
}
