// Part of the Unity engine stand-in: Application (the folder where the game keeps its files).
using System.Globalization;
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
        /// The device's language: the system's UI culture (LANG=fr_FR.UTF-8 is a French device).
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en":
                        return SystemLanguage.English;
                    case "fr":
                        return SystemLanguage.French;
                    default:
                        return SystemLanguage.Unknown;
                }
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
