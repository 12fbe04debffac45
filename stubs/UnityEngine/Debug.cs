using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Debug
    {
        public static void LogWarning(object message) { }
        public static void LogError(object message) { }
    }
}
