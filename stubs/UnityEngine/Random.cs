using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Random
    {
        public static int Range(int min, int max) { throw new NotImplementedException(); }
        public static float Range(float min, float max) { throw new NotImplementedException(); }
    }
}
