// Part of the Unity engine stand-in: SystemInfo (the device's memory).
namespace UnityEngine
{
    /// <summary>
    /// What the device is: a 2 GB device.
    /// </summary>
    public sealed partial class SystemInfo
    {
        /// <summary>
        /// The device's memory in megabytes.
        /// </summary>
        public static int systemMemorySize
        {
            get { return 2048; }
        }
    }
}
