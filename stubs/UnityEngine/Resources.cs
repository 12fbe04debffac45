using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Resources
    {
        public static Object Load(string path) { throw new NotImplementedException(); }
        public static Object Load(string path, Type systemTypeInstance) { throw new NotImplementedException(); }
        public static void UnloadUnusedAssets() { }
    }
}
