// Part of the Unity engine stand-in: Texture (a size).
namespace UnityEngine
{
    /// <summary>
    /// An image of some size.
    /// </summary>
    public partial class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }
}
