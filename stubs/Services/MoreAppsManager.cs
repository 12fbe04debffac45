// Stand-in for the studio's more-apps cross-promotion service: prints when its button shows or hides.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "more apps" button. Each time it appears (or moves to another location) it is printed and a
/// view is counted in telemetry.
/// </summary>
public class MoreAppsManager
{
    #region Consts
    private const string MAIN_MENU_LOCATION = "MainMenu";
    #endregion Consts

    #region Members
    private bool m_IsShown = false;
    private string m_Location = string.Empty;
    #endregion Members

    #region Singleton Setup
    private static MoreAppsManager m_Instance = null;
    public static MoreAppsManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MoreAppsManager();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    public bool IsShown
    {
        get { return m_IsShown; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Shows the button for a location ("MainMenu", "InGame"), from the button prefab at prefabPath
    /// when one is given, after delay seconds.
    /// </summary>
    public void ShowMoreAppsButton(string location, string prefabPath = null, float delay = 0f)
    {
        if (m_IsShown && m_Location == location)
        {
            return;
        }

        m_IsShown = true;
        m_Location = location;
        Debug.Log("More apps button shown: " + location);

        if (location == MAIN_MENU_LOCATION)
        {
            Telemetry.MoreAppshomescreen_Views();
        }
        else
        {
            Telemetry.MoreAppsingame_Views();
        }
    }

    public void HideMoreAppsButton()
    {
        if (m_IsShown)
        {
            Debug.Log("More apps button hidden");
        }
        m_IsShown = false;
    }
    #endregion Public Methods
}
