// Stand-in for the studio's content lock over the store: a real check against the free-item data and the stand-in account's purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Content locks. An item is unlocked when the data marks it free (Resources/Store/FreeItems, one item
/// key per line) or when its product, of the same key, was bought.
/// </summary>
public static class LockableItem
{
    #region Consts
    private const string FREE_ITEMS_PATH = "Store/FreeItems";
    #endregion Consts

    #region Members
    private static HashSet<string> m_FreeItems = null;
    #endregion Members

    #region Public Methods
    public static bool IsItemUnlocked(string itemKey)
    {
        return IsFree(itemKey) || InAppStore.Instance.IsPurchased(itemKey);
    }
    #endregion Public Methods

    #region Private Methods
    private static bool IsFree(string itemKey)
    {
        if (m_FreeItems == null)
        {
            // Read once; a missing file leaves every item locked.
            m_FreeItems = new HashSet<string>();
            TextAsset data = Resources.Load(FREE_ITEMS_PATH) as TextAsset;
            if (data != null)
            {
                foreach (string line in data.text.Split('\n'))
                {
                    string key = line.Trim();
                    if (key.Length > 0)
                    {
                        m_FreeItems.Add(key);
                    }
                }
            }
        }
        return itemKey != null && m_FreeItems.Contains(itemKey);
    }
    #endregion Private Methods
}
