using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Screen
    {
        public static int height { get { throw new NotImplementedException(); } }
    }
}
