// Part of the Unity engine stand-in: a component that AddComponent adds first.
using System;

namespace UnityEngine
{
    /// <summary>
    /// On a component class: AddComponent adds the required component first when the object lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
