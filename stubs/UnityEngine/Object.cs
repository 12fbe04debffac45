using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- object model ----------------
    public partial class Object
    {
        public string name { get { throw new NotImplementedException(); } set { } }
        public static Object Instantiate(Object original) { throw new NotImplementedException(); }
        public static void Destroy(Object obj) { }
        public static void DestroyImmediate(Object obj) { }
        public static Object[] FindObjectsOfType(Type type) { throw new NotImplementedException(); }
        public static implicit operator bool(Object exists) { throw new NotImplementedException(); }
    }
}
