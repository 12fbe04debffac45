// Part of the Unity engine stand-in: AudioClip (a name and a length).
namespace UnityEngine
{
    /// <summary>
    /// A sound; only its name and length matter here.
    /// </summary>
    public sealed partial class AudioClip : Object
    {
        private float m_Length = 1f;

        /// <summary>
        /// Length in seconds (a placeholder clip is 1 s unless the host says otherwise).
        /// </summary>
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
    }
}
