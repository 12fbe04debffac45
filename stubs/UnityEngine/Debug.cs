// Part of the Unity engine stand-in: Debug (the log, kept in EngineHost.Log and printed).
namespace UnityEngine
{
    /// <summary>
    /// Writes to the log (EngineHost.Log, and the console while EngineHost.Echo is on).
    /// </summary>
    public sealed partial class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            EngineHost.Write("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            EngineHost.Write("Error: " + Text(message));
        }

        private static string Text(object message)
        {
            return message != null ? message.ToString() : "Null";
        }
    }
}
