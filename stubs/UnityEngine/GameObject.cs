using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        public GameObject(string name) { }
        public Transform transform { get { throw new NotImplementedException(); } }
        public Renderer renderer { get { throw new NotImplementedException(); } }
        public Collider collider { get { throw new NotImplementedException(); } }
        public bool activeInHierarchy { get { throw new NotImplementedException(); } }
        public int layer { get { throw new NotImplementedException(); } set { } }
        public void SetActive(bool value) { }
        public T GetComponent<T>() { throw new NotImplementedException(); }
        public Component GetComponent(Type type) { throw new NotImplementedException(); }
        public T GetComponentInChildren<T>() { throw new NotImplementedException(); }
        public T[] GetComponentsInChildren<T>() { throw new NotImplementedException(); }
        public T AddComponent<T>() where T : Component { throw new NotImplementedException(); }
        public static GameObject Find(string name) { throw new NotImplementedException(); }
    }
}
