using System;
using System.Collections;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5 }
}
