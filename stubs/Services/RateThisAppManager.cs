// Stand-in for the studio's rate-this-app service: the app is never rated, and the popup is printed the first time it is asked for, which the saves remember across launches.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Rate-this-app popup. The popup shows once (a file under Application.persistentDataPath marks it);
/// later requests show nothing, so they return false.
/// </summary>
public class RateThisAppManager
{
    #region Members
    private const string ASKED_FILE_NAME = "RateThisAppAsked";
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
        string path = Path.Combine(Application.persistentDataPath, ASKED_FILE_NAME);
        if (File.Exists(path))
        {
            return false;
        }

        File.WriteAllText(path, string.Empty);
        Debug.Log("Popup: rate this app");
        Telemetry.RateAppPopUpAppear();
        return true;
    }
    #endregion Public Methods
}
