using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class TextMesh : Component
    {
        public string text { get { throw new NotImplementedException(); } set { } }
    }
}
