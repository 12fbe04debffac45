// Part of the Unity engine stand-in: Resources (prefabs the host registers, data files, placeholders for missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets by path (without extension, '/' separated): a prefab or other asset the host
    /// registered; else a data file from the output's Resources folder as a TextAsset; else, for an
    /// AudioClip, Texture or Material, a blank placeholder named after the path (missing art); else null.
    /// </summary>
    public sealed partial class Resources
    {
        #region Members
        private static readonly string[] DATA_EXTENSIONS = { ".xml", ".txt", ".json", ".csv", ".bytes" };
        private static readonly Dictionary<string, Func<Object>> s_Builders = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        private static int s_Building;
        #endregion Members

        #region Host-facing
        /// <summary>
        /// Host-facing: registers a prefab (or other asset) under a path. build runs on the first Load
        /// (again after EngineHost.Reset), and what it creates is an asset: out of the scene, never sent
        /// messages, copied into the scene by Instantiate.
        /// </summary>
        public static void Register(string path, Func<Object> build)
        {
            string key = Key(path);
            s_Builders[key] = build;
            s_Loaded.Remove(key);
        }

        /// <summary>
        /// True while a build function runs: what is created then is an asset.
        /// </summary>
        internal static bool IsBuilding
        {
            get { return s_Building > 0; }
        }

        /// <summary>
        /// Forgets loaded assets (registered builders are kept).
        /// </summary>
        internal static void Clear()
        {
            s_Loaded.Clear();
        }
        #endregion Host-facing

        #region Loading
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = Key(path);
            Object asset;
            if (s_Builders.ContainsKey(key))
            {
                asset = Built(key);
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                GameObject prefab = asset as GameObject;
                return (prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) ? prefab.GetComponent(systemTypeInstance) : null;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                asset = DataFile(key);
                if (asset != null)
                {
                    return asset;
                }
            }
            return Placeholder(key, systemTypeInstance);
        }

        public static void UnloadUnusedAssets()
        {
        }

        private static string Key(string path)
        {
            return path.Replace('\\', '/').Trim('/');
        }

        private static Object Built(string key)
        {
            Object asset;
            if (!s_Loaded.TryGetValue(key, out asset))
            {
                s_Building++;
                try
                {
                    asset = s_Builders[key]();
                }
                finally
                {
                    s_Building--;
                }
                if (!ReferenceEquals(asset, null) && string.IsNullOrEmpty(asset.name))
                {
                    asset.name = Path.GetFileName(key);
                }
                s_Loaded[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// The data file at that path (any of the data extensions) as a TextAsset, or null.
        /// </summary>
        private static Object DataFile(string key)
        {
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset))
            {
                return asset as TextAsset;
            }
            foreach (string extension in DATA_EXTENSIONS)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", key + extension);
                if (File.Exists(file))
                {
                    asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileName(key);
                    s_Loaded[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        /// <summary>
        /// A blank clip, texture or material named after the path (the same one for the same path), or null.
        /// </summary>
        private static Object Placeholder(string key, Type type)
        {
            string cacheKey = type.FullName + ":" + key;
            Object asset;
            if (s_Loaded.TryGetValue(cacheKey, out asset))
            {
                return asset;
            }
            if (type == typeof(AudioClip))
            {
                asset = new AudioClip();
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(1, 1);
            }
            else if (type == typeof(Material))
            {
                asset = new Material();
            }
            else
            {
                return null;
            }
            asset.name = key;
            s_Loaded[cacheKey] = asset;
            return asset;
        }
        #endregion Loading
    }
}
