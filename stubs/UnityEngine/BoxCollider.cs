using System;
using System.Collections;

namespace UnityEngine
{
    public partial class BoxCollider : Collider
    {
        public Vector3 center { get { throw new NotImplementedException(); } set { } }
        public Vector3 size { get { throw new NotImplementedException(); } set { } }
    }
}
