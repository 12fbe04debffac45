// Part of the Unity engine stand-in: the base of every engine object (name, Unity's null semantics, copies, destruction).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object equals null, as in Unity.
    /// </summary>
    public partial class Object
    {
        #region Members
        private string m_Name = "";
        internal bool m_Destroyed;
        #endregion Members

        #region Properties
        /// <summary>
        /// The object's name; a component shares its GameObject's name.
        /// </summary>
        public string name
        {
            get
            {
                Component component = this as Component;
                return (component != null && !ReferenceEquals(component.gameObject, null)) ? component.gameObject.name : m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && !ReferenceEquals(component.gameObject, null))
                {
                    component.gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }
        #endregion Properties

        #region Null semantics
        /// <summary>
        /// True for a null reference or a destroyed object.
        /// </summary>
        internal static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            return (xNull || yNull) ? (xNull && yNull) : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if (otherObject == null && other != null && !(other is Object))
            {
                return false;
            }
            return this == otherObject;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
        #endregion Null semantics

        #region Copies
        /// <summary>
        /// A copy of the original: a GameObject with its children and components, a component's whole
        /// GameObject (the matching component is returned), or a copy of another asset. Named "(Clone)".
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The thing you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceObject = sourceComponent.gameObject;
            }
            if (sourceObject == null)
            {
                Object copy = original.CloneAsset();
                copy.m_Destroyed = false;
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = ObjectCloner.CloneHierarchy(sourceObject, map);
            root.name = sourceObject.name + "(Clone)";
            root.WakeHierarchy();
            return (sourceComponent != null) ? map[sourceComponent] : root;
        }

        /// <summary>
        /// The copy of an object that is not part of a GameObject (materials, textures, clips...).
        /// </summary>
        internal virtual Object CloneAsset()
        {
            return (Object)MemberwiseClone();
        }
        #endregion Copies

        #region Destruction
        /// <summary>
        /// Destroys the object at the end of the frame (a GameObject with its children).
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Destroys the object at the end of the first frame after the delay in seconds.
        /// </summary>
        public static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null))
            {
                EngineHost.QueueDestroy(obj, EngineHost.s_Time + delay);
            }
        }

        /// <summary>
        /// Destroys the object now (a GameObject with its children; assets are refused, as in Unity).
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if ((gameObject != null && gameObject.m_IsAsset) || (component != null && component.gameObject.m_IsAsset))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (gameObject != null)
            {
                gameObject.DestroyHierarchy();
            }
            else if (component != null)
            {
                component.DestroyComponent();
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }
        #endregion Destruction

        #region Find
        /// <summary>
        /// Every object of the type on active scene GameObjects, in an array of that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in GameObject.SceneObjects())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(gameObject))
                {
                    found.Add(gameObject);
                }
                foreach (Component component in gameObject.m_Components)
                {
                    if (type.IsInstanceOfType(component) && !component.m_Destroyed)
                    {
                        found.Add(component);
                    }
                }
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        /// <summary>
        /// The first object of the type on an active scene GameObject, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
        #endregion Find
    }
}
