using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Screen
    {
        public static int height { get { throw new NotImplementedException(); } }
    }
}
