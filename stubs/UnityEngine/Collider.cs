// Part of the Unity engine stand-in: Collider (enabled, world bounds).
namespace UnityEngine
{
    /// <summary>
    /// A shape touches are tested against; its bounds are its local box through the transform.
    /// </summary>
    public partial class Collider : Component
    {
        #region Members
        [SerializeField] private bool m_Enabled = true;
        #endregion Members

        #region Properties
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// The world-space box around the collider's shape.
        /// </summary>
        public Bounds bounds
        {
            get { return transform.TransformBounds(LocalCenter, LocalSize); }
        }

        internal virtual Vector3 LocalCenter
        {
            get { return Vector3.zero; }
        }

        internal virtual Vector3 LocalSize
        {
            get { return Vector3.zero; }
        }
        #endregion Properties
    }
}
