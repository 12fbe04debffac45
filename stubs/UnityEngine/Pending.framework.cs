// Engine members the framework branch needs beyond the scaffold and Contract.cs (Unity 4 names and
// signatures); the engine work gives them their bodies.
using System;

namespace UnityEngine
{
    public partial class Component
    {
        /// Unity 4: the components of type T on this object and its children, inactive ones included
        /// when includeInactive is true.
        public T[] GetComponentsInChildren<T>(bool includeInactive) { throw new NotImplementedException(); }
    }
}
