using UnityEngine;

/// <summary>
/// Data side of a step's tray: the scroll controller holding the tray's items, when the tray has
/// one.
/// </summary>
public class TrayDataController
{
    #region Members

    public ScrollItemController m_ScrollItemController;

    #endregion

    #region Constructors

    public TrayDataController(ScrollItemController scrollItemController)
    {
        m_ScrollItemController = scrollItemController;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Index of the item in the scroll data, -1 when it is not there.
    /// </summary>
    internal int IndexOf(string itemId)
    {
        if (m_ScrollItemController == null || m_ScrollItemController.ScrollData == null || m_ScrollItemController.ScrollData.m_ComponentList == null)
        {
            return -1;
        }

        for (int i = 0; i < m_ScrollItemController.ScrollData.m_ComponentList.Count; ++i)
        {
            if (m_ScrollItemController.ScrollData.m_ComponentList[i].m_ItemId == itemId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The scroll data entry of the item, or null.
    /// </summary>
    internal ScrollDataItem Find(string itemId)
    {
        int index = IndexOf(itemId);
        return index >= 0 ? m_ScrollItemController.ScrollData.m_ComponentList[index] : null;
    }

    #endregion
}
