// Part of the Unity engine stand-in: BoxCollider (a box of local centre and size).
namespace UnityEngine
{
    /// <summary>
    /// A box collider; added to an object with a renderer, it takes the renderer's size, as Unity fits it.
    /// </summary>
    public partial class BoxCollider : Collider
    {
        #region Members
        [SerializeField] private Vector3 m_Center = Vector3.zero;
        [SerializeField] private Vector3 m_Size = Vector3.one;
        #endregion Members

        #region Properties
        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal override Vector3 LocalCenter
        {
            get { return m_Center; }
        }

        internal override Vector3 LocalSize
        {
            get { return m_Size; }
        }
        #endregion Properties

        internal override void OnAdded()
        {
            Renderer renderer = GetComponent<Renderer>();
            if (renderer != null)
            {
                m_Size = renderer.size;
            }
        }
    }
}
