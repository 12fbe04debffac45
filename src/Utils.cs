using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small UI helpers.
/// </summary>
public static class Utils
{
    #region Members
    private static bool m_IsSpinnerShown = false;
    #endregion Members

    #region Public Methods
    /// <summary>
    /// Shows or hides the loading spinner; only a change is printed.
    /// </summary>
    public static void ShowSpinner(bool show)
    {
        if (show != m_IsSpinnerShown)
        {
            m_IsSpinnerShown = show;
            Debug.Log(show ? "Spinner shown" : "Spinner hidden");
        }
    }
    #endregion Public Methods
}
