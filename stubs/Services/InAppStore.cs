// Stand-in for the platform in-app purchase layer (App Store / Google Play billing): nothing is bought unless a test sets a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The account's purchases and the device's purchase restriction. Both change only through a test's
/// own call (SetPurchased, SetPurchaseRestricted); the game never buys anything here.
/// </summary>
public class InAppStore
{
    #region Members
    private HashSet<string> m_PurchasedProducts = new HashSet<string>();
    private bool m_IsPurchaseRestricted = false;
    #endregion Members

    #region Singleton Setup
    private static InAppStore m_Instance = null;
    public static InAppStore Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new InAppStore();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    /// <summary>
    /// Keys of the products bought on this account.
    /// </summary>
    public ICollection<string> PurchasedProducts
    {
        get { return m_PurchasedProducts; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// True when the device forbids purchases (parental restrictions).
    /// </summary>
    public bool IsPurchaseRestricted()
    {
        return m_IsPurchaseRestricted;
    }

    public bool IsPurchased(string productKey)
    {
        return productKey != null && m_PurchasedProducts.Contains(productKey);
    }

    /// <summary>
    /// Test hook: records the product as bought on this account.
    /// </summary>
    public void SetPurchased(string productKey)
    {
        m_PurchasedProducts.Add(productKey);
    }

    /// <summary>
    /// Test hook: sets the device's purchase restriction.
    /// </summary>
    public void SetPurchaseRestricted(bool restricted)
    {
        m_IsPurchaseRestricted = restricted;
    }
    #endregion Public Methods
}
