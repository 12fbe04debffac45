using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- rendering / physics ----------------
    public partial class Renderer : Component
    {
        public Material material { get { throw new NotImplementedException(); } set { } }
        public Bounds bounds { get { throw new NotImplementedException(); } }
        public bool enabled { get { throw new NotImplementedException(); } set { } }
    }
}
