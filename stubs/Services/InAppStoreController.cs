// Stand-in for the studio's store controller over platform IAP: shows store pages (printed) and restores purchases from the stand-in account.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store pages and purchase restore. A store page is printed and closes with nothing bought.
/// </summary>
public class InAppStoreController
{
    #region Singleton Setup
    private static InAppStoreController m_Instance = null;
    public static InAppStoreController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new InAppStoreController();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Public Methods
    /// <summary>
    /// True when the account holds at least one purchase.
    /// </summary>
    public bool HasUserPurchasedProducts()
    {
        return InAppStore.Instance.PurchasedProducts.Count > 0;
    }

    /// <summary>
    /// Asks the store for the account's past purchases.
    /// </summary>
    public void RestoreButtonPressed()
    {
        int count = InAppStore.Instance.PurchasedProducts.Count;
        if (count == 0)
        {
            Debug.Log("Store: restore purchases found nothing");
        }
        else
        {
            Debug.Log("Store: restored " + string.Join(", ", new List<string>(InAppStore.Instance.PurchasedProducts).ToArray()));
        }
    }

    /// <summary>
    /// Shows the store page of an item, opened from the given location.
    /// </summary>
    public void OpenStore(string location, string itemKey)
    {
        Debug.Log("Store opened: " + itemKey + " (" + location + ")");
    }
    #endregion Public Methods
}
