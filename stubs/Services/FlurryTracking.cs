// Stand-in for the Flurry Analytics SDK: records and prints the events that would be sent.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics session. Events are recorded in the order they are sent, with their parameters, and printed.
/// </summary>
public class FlurryTracking
{
    #region Members
    private string m_ApiKey;
    private List<string> m_LoggedEvents = new List<string>();
    #endregion Members

    #region Singleton Setup
    private static FlurryTracking m_Instance = null;
    public static FlurryTracking Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new FlurryTracking();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    /// <summary>
    /// The key of the started session; null before Initialize.
    /// </summary>
    public string ApiKey
    {
        get { return m_ApiKey; }
    }

    /// <summary>
    /// Every event received, as printed (name, then parameters).
    /// </summary>
    public List<string> LoggedEvents
    {
        get { return m_LoggedEvents; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Starts the analytics session with the application key.
    /// </summary>
    public void Initialize(string apiKey)
    {
        m_ApiKey = apiKey;
        Debug.Log("Analytics session: " + apiKey);
    }

    /// <summary>
    /// Logs an event; a timed event runs until EndTimedEvent is called with its name.
    /// </summary>
    public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed)
    {
        string line = eventName;
        if (parameters != null && parameters.Count > 0)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            line += " {" + string.Join(", ", pairs.ToArray()) + "}";
        }
        if (timed)
        {
            line += " (timed)";
        }

        m_LoggedEvents.Add(line);
        Debug.Log("Analytics: " + line);
    }

    /// <summary>
    /// Ends a timed event.
    /// </summary>
    public void EndTimedEvent(string eventName)
    {
        string line = eventName + " (end)";
        m_LoggedEvents.Add(line);
        Debug.Log("Analytics: " + line);
    }
    #endregion Public Methods
}
