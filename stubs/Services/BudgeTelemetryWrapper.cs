using System;
using System.Collections.Generic;
using UnityEngine;

public static class BudgeTelemetryWrapper
{
    public static void LogEvent(string eventName) { }
    public static void LogEvent(string eventName, Dictionary<string, string> parameters) { }
    public static void StartTimedEvent(string eventName) { }
    public static void EndTimedEvent(string eventName) { }
}
