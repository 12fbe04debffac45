// Part of the Unity engine stand-in: marks a non-public field that Instantiate copies.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A non-public field marked so is serialized: Instantiate copies it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute
    {
    }
}
