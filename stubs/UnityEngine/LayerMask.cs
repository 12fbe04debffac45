using System;
using System.Collections;

namespace UnityEngine
{
    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { throw new NotImplementedException(); }
    }
}
