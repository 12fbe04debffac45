using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Camera : Component
    {
        public float orthographicSize { get { throw new NotImplementedException(); } set { } }
        public float aspect { get { throw new NotImplementedException(); } set { } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { throw new NotImplementedException(); }
    }
}
