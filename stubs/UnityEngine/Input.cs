// Part of the Unity engine stand-in: Input (touches and tilt, fed by the host).
namespace UnityEngine
{
    /// <summary>
    /// The device's touches and tilt, as the host sets them.
    /// </summary>
    public sealed partial class Input
    {
        private static Touch[] s_Touches = new Touch[0];
        private static Vector3 s_Acceleration;

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        /// <summary>
        /// The device's tilt (gravity in g along the screen's axes).
        /// </summary>
        public static Vector3 acceleration
        {
            get { return s_Acceleration; }
        }

        /// <summary>
        /// Host-facing: the touches of the next frames (kept until changed).
        /// </summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = touches != null ? (Touch[])touches.Clone() : new Touch[0];
        }

        /// <summary>
        /// Host-facing: the device's tilt.
        /// </summary>
        public static void SetAcceleration(Vector3 acceleration)
        {
            s_Acceleration = acceleration;
        }

        internal static void Clear()
        {
            s_Touches = new Touch[0];
            s_Acceleration = Vector3.zero;
        }
    }
}
