using System;
using System.Collections;

namespace UnityEngine
{
    public enum RenderTextureFormat { Default = 7 }
}
