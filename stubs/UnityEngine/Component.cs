using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        public Transform transform { get { throw new NotImplementedException(); } }
        public GameObject gameObject { get { throw new NotImplementedException(); } }
        public Renderer renderer { get { throw new NotImplementedException(); } }          // Unity 4 shortcut property
        public Collider collider { get { throw new NotImplementedException(); } }          // Unity 4 shortcut property
        public T GetComponent<T>() { throw new NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new NotImplementedException(); }
    }
}
