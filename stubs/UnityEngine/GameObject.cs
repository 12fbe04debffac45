// Part of the Unity engine stand-in: GameObject (components, activation, scene membership, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A scene object: a Transform (its first component) and other components. Objects created while
    /// a Resources build function runs are assets: out of the scene and never sent messages.
    /// </summary>
    public sealed partial class GameObject : Object
    {
        #region Members
        /// <summary>Every scene GameObject, in creation order.</summary>
        private static readonly List<GameObject> s_SceneObjects = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_IsAsset;
        internal bool m_ActiveSelf = true;
        internal int m_Layer;
        private bool m_Dying;
        #endregion Members

        #region Construction
        /// <summary>
        /// A new active GameObject with a Transform, in the scene (or an asset while a build runs).
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>
        /// A GameObject, with its Transform unless it is a copy (the copy gets the original's).
        /// </summary>
        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            m_IsAsset = Resources.IsBuilding;
            if (withTransform)
            {
                Attach(new Transform());
            }
            if (!m_IsAsset)
            {
                s_SceneObjects.Add(this);
            }
        }

        /// <summary>
        /// Every scene GameObject, in creation order (a copy of the list).
        /// </summary>
        internal static List<GameObject> SceneObjects()
        {
            return new List<GameObject>(s_SceneObjects);
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }
        #endregion Construction

        #region Properties
        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.m_Parent;
                return m_ActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        /// <summary>
        /// True for a live object of the scene (not an asset, not destroyed).
        /// </summary>
        internal bool InScene
        {
            get { return !m_IsAsset && !m_Destroyed; }
        }
        #endregion Properties

        #region Activation
        /// <summary>
        /// Activates or deactivates the object; components of a newly active object that were never
        /// awoken are awoken, behaviours get OnEnable/OnDisable, coroutines stop on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf != value)
            {
                m_ActiveSelf = value;
                WakeHierarchy();
            }
        }

        /// <summary>
        /// Brings the behaviours of this object and its children in line with their active state.
        /// </summary>
        internal void WakeHierarchy()
        {
            if (!InScene)
            {
                return;
            }
            bool active = activeInHierarchy;
            foreach (Component component in m_Components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.UpdateState();
                    if (!active)
                    {
                        behaviour.StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.WakeHierarchy();
            }
        }
        #endregion Activation

        #region Components
        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T && !component.m_Destroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component) && !component.m_Destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T && !component.m_Destroyed)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first component of the type on this object or its children (depth first), on active objects only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// The components of the type on this object and its children (depth first), on active objects only.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// The same, inactive objects included when includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component (and those it requires); on an active scene object a behaviour is awoken at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.m_Type0 != null && GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            component.OnAdded();
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && InScene)
            {
                behaviour.UpdateState();
            }
            return component;
        }
        #endregion Components

        #region Messages
        /// <summary>
        /// Calls the named method (with the value as its one argument, or with none; any access) on every
        /// behaviour of the object; logs an error when none has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// Calls the named method on every component of the object; inactive objects get no message.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (InScene && activeInHierarchy)
            {
                foreach (Component component in m_Components.ToArray())
                {
                    if (component.m_Destroyed || !(component is MonoBehaviour))
                    {
                        continue;
                    }
                    MethodInfo method = EngineHost.FindMessage(component.GetType(), methodName, value);
                    if (method != null)
                    {
                        received = true;
                        EngineHost.Invoke(component, method, method.GetParameters().Length == 1 ? new object[] { value } : null);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
        #endregion Messages

        #region Find
        /// <summary>
        /// The first active scene object of that name; "a/b" finds child b of an object a ("/a/b": a is a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject gameObject in s_SceneObjects)
                {
                    if (gameObject.name == name && gameObject.activeInHierarchy)
                    {
                        return gameObject;
                    }
                }
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject gameObject in s_SceneObjects)
            {
                if (gameObject.name != first || (rootOnly && gameObject.transform.m_Parent != null))
                {
                    continue;
                }
                Transform found = slash < 0 ? gameObject.transform : gameObject.transform.Find(path.Substring(slash + 1));
                if (found != null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }
        #endregion Find

        #region Destruction
        /// <summary>
        /// Destroys this object and its children now: OnDisable and OnDestroy for awoken behaviours,
        /// coroutines stopped, out of the scene and of its parent.
        /// </summary>
        internal void DestroyHierarchy()
        {
            if (m_Destroyed || m_Dying)
            {
                return;
            }
            m_Dying = true;
            List<GameObject> hierarchy = new List<GameObject>();
            CollectHierarchy(hierarchy);
            foreach (GameObject gameObject in hierarchy)
            {
                foreach (Component component in gameObject.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.SendDestroyMessages();
                    }
                }
            }
            Transform parent = transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(transform);
                transform.m_Parent = null;
            }
            foreach (GameObject gameObject in hierarchy)
            {
                gameObject.m_Destroyed = true;
                foreach (Component component in gameObject.m_Components)
                {
                    component.m_Destroyed = true;
                }
                s_SceneObjects.Remove(gameObject);
            }
        }

        private void CollectHierarchy(List<GameObject> hierarchy)
        {
            hierarchy.Add(this);
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.CollectHierarchy(hierarchy);
            }
        }
        #endregion Destruction
    }
}
