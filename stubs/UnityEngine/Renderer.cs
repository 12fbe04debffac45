// Part of the Unity engine stand-in: Renderer (its own material, enabled, bounds from a host-given size).
namespace UnityEngine
{
    /// <summary>
    /// What draws an object: its own material, and bounds from the local size of what is drawn.
    /// </summary>
    public partial class Renderer : Component
    {
        #region Members
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Vector3 m_Size = Vector3.zero;
        #endregion Members

        #region Properties
        /// <summary>
        /// This renderer's material (a blank one is made on first use; a copied renderer gets a copy).
        /// </summary>
        public Material material
        {
            get
            {
                if (ReferenceEquals(m_Material, null))
                {
                    m_Material = new Material();
                    m_Material.name = "Default-Material";
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Host-facing: the local size of what is drawn, from which bounds come (centred on the transform).
        /// </summary>
        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// The world-space box around the drawn size, through the transform (position, rotation, scale).
        /// </summary>
        public Bounds bounds
        {
            get { return transform.TransformBounds(Vector3.zero, m_Size); }
        }
        #endregion Properties

        internal override void OnCloned()
        {
            if (!ReferenceEquals(m_Material, null))
            {
                Material copy = (Material)m_Material.CloneAsset();
                copy.name = m_Material.name;
                m_Material = copy;
            }
        }
    }
}
