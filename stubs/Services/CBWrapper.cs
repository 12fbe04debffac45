// Stand-in for the Chartboost ads SDK wrapper: records and prints what would be shown.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interstitial ads. Each interstitial that would be shown is recorded with its location and printed.
/// </summary>
public static class CBWrapper
{
    #region Members
    /// <summary>
    /// Locations of the interstitials shown so far, oldest first.
    /// </summary>
    public static readonly List<string> ShownInterstitials = new List<string>();
    #endregion Members

    #region Public Methods
    /// <summary>
    /// Shows an interstitial for the given location.
    /// </summary>
    public static void ShowInterstitial(string location)
    {
        ShownInterstitials.Add(location);
        Debug.Log("Interstitial: " + location);
    }
    #endregion Public Methods
}
