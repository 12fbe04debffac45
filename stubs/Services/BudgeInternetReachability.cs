// Stand-in for the studio's network reachability check: the internet is reachable unless a test says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Whether the device can reach the internet.
/// </summary>
public class BudgeInternetReachability
{
    #region Members
    private bool m_IsInternetReachable = true;
    #endregion Members

    #region Singleton Setup
    private static BudgeInternetReachability m_Instance = null;
    public static BudgeInternetReachability Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new BudgeInternetReachability();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    public bool IsInternetReachable
    {
        get { return m_IsInternetReachable; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Test hook: sets whether the internet is reachable.
    /// </summary>
    public void SetInternetReachable(bool reachable)
    {
        m_IsInternetReachable = reachable;
    }
    #endregion Public Methods
}
