using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Device capabilities.
/// </summary>
public class HardwareManager
{
    #region Consts
    /// <summary>
    /// Devices with this much memory or less, in megabytes, are low-end (the same limit the main menu
    /// uses for its scroll).
    /// </summary>
    private const int LOW_END_DEVICE_MEMORY = 1024;
    #endregion Consts

    #region Singleton Setup
    private static HardwareManager m_Instance = null;
    public static HardwareManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new HardwareManager();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Public Methods
    public bool IsLowEndDevice()
    {
        return SystemInfo.systemMemorySize <= LOW_END_DEVICE_MEMORY;
    }
    #endregion Public Methods
}
