using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Texture2D : Texture { }
}
