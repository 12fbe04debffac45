// Part of the Unity engine stand-in: Application (the folder where the game keeps its files).
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The running application.
    /// </summary>
    public sealed partial class Application
    {
        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn", "PersistentData");

        /// <summary>
        /// The folder where the game keeps its files (created when asked for).
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        /// <summary>
        /// Host-facing setter so tests can point saves at a folder of their own.
        /// </summary>
        public static void SetPersistentDataPath(string path)
        {
            s_PersistentDataPath = path;
        }
    }
}
