// Part of the Unity engine stand-in: Camera (orthographic; screen to world and back).
namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera. By default its half height is Screen.height / 2 and its aspect the
    /// screen's, so one world unit is one screen pixel; the screen centre maps to the camera's x, y.
    /// </summary>
    public sealed partial class Camera : Component
    {
        #region Members
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private float m_OrthographicSize = -1f;
        [SerializeField] private float m_Aspect = -1f;
        #endregion Members

        #region Properties
        /// <summary>
        /// The first enabled camera on an active scene object (Unity uses the "MainCamera" tag).
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.SceneObjects())
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    if (camera != null && camera.m_Enabled && gameObject.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Half the view's height in world units (Screen.height / 2 unless set).
        /// </summary>
        public float orthographicSize
        {
            get { return m_OrthographicSize < 0f ? Screen.height / 2f : m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        /// <summary>
        /// Width over height (the screen's unless set).
        /// </summary>
        public float aspect
        {
            get { return m_Aspect < 0f ? Screen.width / (float)Screen.height : m_Aspect; }
            set { m_Aspect = value; }
        }
        #endregion Properties

        #region Conversions
        /// <summary>
        /// A screen point (pixels, z the distance from the camera) in world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            Vector3 offset = new Vector3((position.x / Screen.width * 2f - 1f) * halfHeight * aspect,
                                         (position.y / Screen.height * 2f - 1f) * halfHeight,
                                         position.z);
            return transform.position + transform.rotation * offset;
        }

        /// <summary>
        /// A world point in screen pixels (z its distance from the camera).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((offset.x / (halfHeight * aspect) + 1f) * Screen.width / 2f,
                               (offset.y / halfHeight + 1f) * Screen.height / 2f,
                               offset.z);
        }
        #endregion Conversions
    }
}
