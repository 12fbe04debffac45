// Part of the Unity engine stand-in: Screen (its size in pixels, 1024x768).
namespace UnityEngine
{
    /// <summary>
    /// The device's screen.
    /// </summary>
    public sealed partial class Screen
    {
        public static int width
        {
            get { return 1024; }
        }

        public static int height
        {
            get { return 768; }
        }
    }
}
