using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        public Vector3 position { get { throw new NotImplementedException(); } set { } }
        public Vector3 localPosition { get { throw new NotImplementedException(); } set { } }
        public Vector3 localScale { get { throw new NotImplementedException(); } set { } }
        public Vector3 eulerAngles { get { throw new NotImplementedException(); } set { } }
        public Vector3 localEulerAngles { get { throw new NotImplementedException(); } set { } }
        public Quaternion rotation { get { throw new NotImplementedException(); } set { } }
        public Transform parent { get { throw new NotImplementedException(); } set { } }
        public Transform Find(string name) { throw new NotImplementedException(); }
        public Transform GetChild(int index) { throw new NotImplementedException(); }
        public Vector3 InverseTransformPoint(Vector3 position) { throw new NotImplementedException(); }
    }
}
