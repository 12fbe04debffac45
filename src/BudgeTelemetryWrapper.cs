using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The studio's analytics facade: every event the game logs goes through here to the analytics SDK
/// (FlurryTracking). The names sent are kept, in order, in SentEvents.
/// </summary>
public static class BudgeTelemetryWrapper
{
    #region Members
    /// <summary>
    /// Names of the events sent so far, oldest first. Timed events appear when they start.
    /// </summary>
    public static readonly List<string> SentEvents = new List<string>();
    #endregion Members

    #region Public Methods
    public static void LogEvent(string eventName)
    {
        LogEvent(eventName, null);
    }

    public static void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
        SentEvents.Add(eventName);
        FlurryTracking.Instance.LogEvent(eventName, parameters, false);
    }

    /// <summary>
    /// Starts an event whose duration is measured until EndTimedEvent is called with the same name.
    /// </summary>
    public static void StartTimedEvent(string eventName)
    {
        SentEvents.Add(eventName);
        FlurryTracking.Instance.LogEvent(eventName, null, true);
    }

    public static void EndTimedEvent(string eventName)
    {
        FlurryTracking.Instance.EndTimedEvent(eventName);
    }
    #endregion Public Methods
}
