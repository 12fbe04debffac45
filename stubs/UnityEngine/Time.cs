// Part of the Unity engine stand-in: Time (game time, advanced by EngineHost frames).
namespace UnityEngine
{
    /// <summary>
    /// Game time: each EngineHost frame moves it on by its delta times timeScale.
    /// </summary>
    public sealed partial class Time
    {
        /// <summary>
        /// Seconds the last frame took, scaled by timeScale.
        /// </summary>
        public static float deltaTime
        {
            get { return EngineHost.s_DeltaTime; }
        }

        /// <summary>
        /// Scaled seconds since the engine started (or was reset).
        /// </summary>
        public static float time
        {
            get { return (float)EngineHost.s_Time; }
        }

        /// <summary>
        /// Seconds of frames run since the engine started (or was reset), not scaled by timeScale.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)EngineHost.s_RealTime; }
        }

        /// <summary>
        /// How fast game time runs (0 stops it).
        /// </summary>
        public static float timeScale
        {
            get { return EngineHost.s_TimeScale; }
            set { EngineHost.s_TimeScale = value; }
        }
    }
}
