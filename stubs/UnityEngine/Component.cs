// Part of the Unity engine stand-in: Component, a part of a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject; its lookups and messages go through its GameObject.
    /// </summary>
    public partial class Component : Object
    {
        #region Members
        internal GameObject m_GameObject;
        #endregion Members

        #region Properties
        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }
        #endregion Properties

        #region Lookups
        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }
        #endregion Lookups

        #region Engine
        /// <summary>
        /// Called when the component is added through AddComponent (not when copied).
        /// </summary>
        internal virtual void OnAdded()
        {
        }

        /// <summary>
        /// Called on a copy made by Instantiate once its serialized fields are copied.
        /// </summary>
        internal virtual void OnCloned()
        {
        }

        /// <summary>
        /// Moves time-driven state (animations, particles) on by deltaTime seconds; called each frame on active objects.
        /// </summary>
        internal virtual void Advance(float deltaTime)
        {
        }

        /// <summary>
        /// Removes this component from its GameObject now (a Transform cannot be removed).
        /// </summary>
        internal void DestroyComponent()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'. Destroy the GameObject instead.");
                return;
            }
            MonoBehaviour behaviour = this as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.SendDestroyMessages();
            }
            m_GameObject.m_Components.Remove(this);
            m_Destroyed = true;
        }
        #endregion Engine
    }
}
