using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get { throw new NotImplementedException(); } set { } }
    }
}
