using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- runtime services ----------------
    public sealed partial class Time
    {
        public static float deltaTime { get { throw new NotImplementedException(); } }
        public static float time { get { throw new NotImplementedException(); } }
    }
}
