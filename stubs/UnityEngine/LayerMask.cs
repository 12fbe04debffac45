using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct LayerMask
    {
        public static int NameToLayer(string layerName) { throw new NotImplementedException(); }
    }
}
