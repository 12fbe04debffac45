using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Input
    {
        public static Vector3 acceleration { get { throw new NotImplementedException(); } }
    }
}
