using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A step view's tray (a child object of the view): a row of item containers. While the tray is
/// open the player taps an item, or drags one out and drops it; the view, as the tray's listener,
/// is told. A dragged item goes back into the tray once dropped. The items are the containers under
/// the tray, plus those the step asks for by name.
/// </summary>
public class TrayController : SubjectObserver
{
    #region Constants

    /// <summary>
    /// Distance an item must be dragged before the touch counts as a drag rather than a tap.
    /// </summary>
    protected const float DRAG_THRESHOLD = 10f;

    /// <summary>
    /// Distance between two items made from names, and the side of their touch box.
    /// </summary>
    protected const float ITEM_SPACING = 120f;
    protected const float ITEM_SIZE = 100f;

    #endregion

    #region Members

    protected ITrayListener m_TrayListener;
    protected TrayDataController m_TrayDataController;
    protected List<ItemContainer> m_ItemContainers;
    protected bool m_IsOpened;
    protected string m_HighlightedItemId = string.Empty;

    protected ItemContainer m_TouchedContainer;
    protected Vector3 m_TouchStartPosition;
    protected bool m_IsDragging;

    #endregion

    #region Properties

    public ITrayListener TrayListener
    {
        set { m_TrayListener = value; }
    }

    public TrayDataController TrayDataController
    {
        get
        {
            if (m_TrayDataController == null)
            {
                m_TrayDataController = new TrayDataController(GetComponentInChildren<ScrollItemController>());
            }
            return m_TrayDataController;
        }
    }

    /// <summary>
    /// The tray's items, found under the tray the first time they are needed; the tray starts
    /// closed.
    /// </summary>
    protected List<ItemContainer> ItemContainers
    {
        get
        {
            if (m_ItemContainers == null)
            {
                m_ItemContainers = new List<ItemContainer>();
                foreach (ItemContainer itemContainer in GetComponentsInChildren<ItemContainer>())
                {
                    AddContainer(itemContainer);
                }
                SetItemsShown(false);
            }
            return m_ItemContainers;
        }
    }

    #endregion

    #region MonoBehaviour

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_ItemContainers != null)
        {
            foreach (ItemContainer itemContainer in m_ItemContainers)
            {
                if (itemContainer != null && itemContainer.GetComponent<TouchableObject>() != null)
                {
                    itemContainer.GetComponent<TouchableObject>().UnregisterObserver(this);
                }
            }
            m_ItemContainers.Clear();
        }

        m_TrayListener = null;
        m_TouchedContainer = null;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Shows the items; the player can use them.
    /// </summary>
    public void OpenTray()
    {
        m_IsOpened = true;
        SetItemsShown(true);
        Debug.Log("Tray opened: " + name);
    }

    /// <summary>
    /// Hides the items.
    /// </summary>
    public void CloseTray()
    {
        m_IsOpened = false;
        SetItemsShown(false);
        Debug.Log("Tray closed: " + name);
    }

    /// <summary>
    /// Marks the item as the selected one, scrolling to it when the tray scrolls.
    /// </summary>
    public void HighlightItem(string itemId)
    {
        m_HighlightedItemId = itemId;

        int index = TrayDataController.IndexOf(itemId);
        if (index >= 0)
        {
            TrayDataController.m_ScrollItemController.SnapToItem(index);
        }

        Debug.Log("Tray item highlighted: " + itemId);
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (!(subject is TouchableObject) || !(args is TouchableComponent.TouchableComponentState) || !m_IsOpened)
        {
            return;
        }

        ItemContainer itemContainer = ((TouchableObject)subject).GetComponent<ItemContainer>();
        if (itemContainer == null || !ItemContainers.Contains(itemContainer))
        {
            return;
        }

        switch ((TouchableComponent.TouchableComponentState)args)
        {
            case TouchableComponent.TouchableComponentState.TouchBegan:
                m_TouchedContainer = itemContainer;
                m_TouchStartPosition = itemContainer.transform.position;
                m_IsDragging = false;
                break;

            case TouchableComponent.TouchableComponentState.TouchMoved:
                if (itemContainer == m_TouchedContainer)
                {
                    if (!m_IsDragging && Vector3.Distance(itemContainer.transform.position, m_TouchStartPosition) > DRAG_THRESHOLD)
                    {
                        m_IsDragging = true;
                    }

                    if (m_IsDragging && m_TrayListener != null)
                    {
                        m_TrayListener.OnItemTouchDrag(itemContainer);
                    }
                }
                break;

            case TouchableComponent.TouchableComponentState.TouchEnded:
                if (itemContainer == m_TouchedContainer)
                {
                    m_TouchedContainer = null;
                    if (m_IsDragging)
                    {
                        if (m_TrayListener != null)
                        {
                            m_TrayListener.OnItemTouchDrop(itemContainer);
                        }
                    }
                    else
                    {
                        HighlightItem(itemContainer.m_ItemId);
                        if (m_TrayListener != null)
                        {
                            m_TrayListener.OnItemTouchTap(itemContainer);
                        }
                    }

                    // Back into the tray.
                    itemContainer.transform.position = m_TouchStartPosition;
                }
                break;
        }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Adds an item for each name the tray does not hold yet, in a row after the others, shown as
    /// the tray is (open or closed).
    /// </summary>
    internal void AddItems(IEnumerable<string> itemIds)
    {
        foreach (string itemId in itemIds)
        {
            if (FindContainer(itemId) != null)
            {
                continue;
            }

            GameObject itemObject = new GameObject(itemId);
            itemObject.transform.parent = transform;
            itemObject.transform.localPosition = new Vector3(ItemContainers.Count * ITEM_SPACING, 0f, 0f);

            BoxCollider touchBox = itemObject.AddComponent<BoxCollider>();
            touchBox.size = new Vector3(ITEM_SIZE, ITEM_SIZE, 1f);
            itemObject.AddComponent<TouchableObject>();

            ItemContainer itemContainer = itemObject.AddComponent<ItemContainer>();
            itemContainer.m_ItemId = itemId;

            AddContainer(itemContainer);
            itemObject.SetActive(m_IsOpened);
        }
    }

    #endregion

    #region Protected Methods

    protected ItemContainer FindContainer(string itemId)
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            if (itemContainer != null && itemContainer.m_ItemId == itemId)
            {
                return itemContainer;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes an item into the tray: its touches come to the tray, and its data is the scroll data's
    /// entry for it when there is one.
    /// </summary>
    protected void AddContainer(ItemContainer itemContainer)
    {
        m_ItemContainers.Add(itemContainer);

        TouchableObject touchableObject = itemContainer.GetComponent<TouchableObject>();
        if (touchableObject != null)
        {
            touchableObject.RegisterObserver(this);
        }

        ScrollDataItem scrollDataItem = TrayDataController.Find(itemContainer.m_ItemId);
        if (scrollDataItem != null)
        {
            itemContainer.ScrollDataItem = scrollDataItem;
        }
    }

    protected void SetItemsShown(bool shown)
    {
        foreach (ItemContainer itemContainer in ItemContainers)
        {
            if (itemContainer != null)
            {
                itemContainer.gameObject.SetActive(shown);
            }
        }
    }

    #endregion
}
