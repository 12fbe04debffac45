// Stand-in for the studio's rate-this-app service: the app is never rated, and the popup is printed the first time it is asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rate-this-app popup. The popup shows once; later requests show nothing, so they return false.
/// </summary>
public class RateThisAppManager
{
    #region Members
    private bool m_HasShownPopup = false;
    #endregion Members

    #region Singleton Setup
    private static RateThisAppManager m_Instance = null;
    public static RateThisAppManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new RateThisAppManager();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    public bool IsAppRated
    {
        get { return false; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Shows the popup if it has not been shown yet. Returns whether it is showing.
    /// </summary>
    public bool TriggerPopup()
    {
        if (m_HasShownPopup)
        {
            return false;
        }

        m_HasShownPopup = true;
        Debug.Log("Popup: rate this app");
        Telemetry.RateAppPopUpAppear();
        return true;
    }
    #endregion Public Methods
}
