using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct Bounds
    {
        public Vector3 center { get { throw new NotImplementedException(); } set { } }
        public Vector3 size { get { throw new NotImplementedException(); } set { } }
        public Vector3 extents { get { throw new NotImplementedException(); } set { } }
        public Vector3 min { get { throw new NotImplementedException(); } set { } }
        public Vector3 max { get { throw new NotImplementedException(); } set { } }
        public bool Contains(Vector3 point) { throw new NotImplementedException(); }
    }
}
