// Part of the Unity engine stand-in: Transform (hierarchy; position, rotation and scale in world and local space).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position, rotation and scale of a GameObject, relative to its parent.
    /// </summary>
    public partial class Transform : Component
    {
        #region Members
        [SerializeField] private Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        #endregion Members

        #region Hierarchy
        /// <summary>
        /// The parent; setting it keeps the world position, rotation and scale (Unity 4's `parent =`).
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (ReferenceEquals(value, m_Parent))
                {
                    return;
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (value != null)
                {
                    value.m_Children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value != null ? value.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                gameObject.WakeHierarchy();
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        /// <summary>
        /// The child of that name (inactive ones too); "a/b" goes down the path.
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }
        #endregion Hierarchy

        #region Position
        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }

        /// <summary>
        /// A point from this transform's local space to world space.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, position);
            return m_Parent != null ? m_Parent.TransformPoint(inParent) : inParent;
        }

        /// <summary>
        /// A point from world space to this transform's local space.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 inParent = m_Parent != null ? m_Parent.InverseTransformPoint(position) : position;
            Vector3 unrotated = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Divide(unrotated.x, m_LocalScale.x), Divide(unrotated.y, m_LocalScale.y), Divide(unrotated.z, m_LocalScale.z));
        }

        /// <summary>
        /// The world-space box around a local box of that centre and size, through this transform.
        /// </summary>
        internal Bounds TransformBounds(Vector3 center, Vector3 size)
        {
            Vector3 extents = size * 0.5f;
            Bounds bounds = new Bounds(TransformPoint(center), Vector3.zero);
            for (int corner = 0; corner < 8; corner++)
            {
                Vector3 offset = new Vector3((corner & 1) == 0 ? -extents.x : extents.x, (corner & 2) == 0 ? -extents.y : extents.y, (corner & 4) == 0 ? -extents.z : extents.z);
                bounds.Encapsulate(TransformPoint(center + offset));
            }
            return bounds;
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
        #endregion Position

        #region Rotation and scale
        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>
        /// The world scale: the product of the scales up the hierarchy (rotation ignored, as Unity's lossy scale).
        /// </summary>
        public Vector3 lossyScale
        {
            get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; }
        }
        #endregion Rotation and scale
    }
}
