using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        public Bounds bounds { get { throw new NotImplementedException(); } }
        public bool enabled { get { throw new NotImplementedException(); } set { } }
    }
}
