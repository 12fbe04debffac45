using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popups and navigation shared by every screen: message boxes, the no-wifi popup, the parent page
/// and the store.
/// </summary>
public class GenericFunctions
{
    #region Consts
    private const string GO_TO_PARENT_PAGE_ACTION = "GO_TO_PARENT_PAGE";
    #endregion Consts

    #region Singleton Setup
    private static GenericFunctions m_Instance = null;
    public static GenericFunctions Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GenericFunctions();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Public Methods
    public void ShowMessageBox(string message)
    {
        Debug.Log("Message box: " + message);
    }

    public void ShowNoWifiPopup()
    {
        Debug.Log("Popup: no internet connection");
    }

    public void GoToParentPage()
    {
        FlowManager.Instance.TriggerAction(GO_TO_PARENT_PAGE_ACTION, null, null);
    }

    /// <summary>
    /// Opens the store page of an item from a location ("Homescreen", a step's more-apps location);
    /// animated tells whether the page slides in. Nothing is bought here.
    /// </summary>
    public void OpenStore(string location, string itemKey, bool animated = true)
    {
        Telemetry.StorePageViewed(location);
        InAppStoreController.Instance.OpenStore(location, itemKey);
    }
    #endregion Public Methods
}
