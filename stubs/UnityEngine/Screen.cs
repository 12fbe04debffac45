// Part of the Unity engine stand-in: Screen (its size in pixels, 1024x768 unless the host sets it).
namespace UnityEngine
{
    /// <summary>
    /// The device's screen.
    /// </summary>
    public sealed partial class Screen
    {
        private static int s_Width = 1024;
        private static int s_Height = 768;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        /// <summary>
        /// Host-facing: the screen's size in pixels.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen = true)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
