using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class SystemInfo
    {
        public static int systemMemorySize { get { throw new NotImplementedException(); } }
    }
}
