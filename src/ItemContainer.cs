using UnityEngine;

/// <summary>
/// One item of a step's tray. Its object needs a collider and a TouchableObject, through which the
/// tray hears the player's taps and drags.
/// </summary>
public class ItemContainer : MonoBehaviour
{
    #region Members

    /// <summary>
    /// Name of the item (an ingredient type, an item prefab name, a colour).
    /// </summary>
    public string m_ItemId;

    protected ScrollDataItem m_ScrollDataItem;

    #endregion

    #region Properties

    /// <summary>
    /// The tray data of the item: the entry of the tray's scroll data for this item, or else an entry
    /// made from this container.
    /// </summary>
    public ScrollDataItem ScrollDataItem
    {
        get
        {
            if (m_ScrollDataItem == null)
            {
                m_ScrollDataItem = new ScrollDataItem();
                m_ScrollDataItem.m_ItemId = m_ItemId;
                m_ScrollDataItem.m_ToBeDisplayed = gameObject;
            }
            return m_ScrollDataItem;
        }
        internal set
        {
            m_ScrollDataItem = value;
        }
    }

    #endregion
}
