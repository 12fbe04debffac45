// Engine members needed by the managers and UI widgets (branch managers), declared for the engine work.
using System;

namespace UnityEngine
{
    public sealed partial class Time
    {
        /// <summary>
        /// Seconds of frames run since the engine started, not scaled by timeScale (so it keeps running
        /// while the game is paused); the host's clock, not the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { throw new NotImplementedException(); } }
    }

    public partial struct Mathf
    {
        public static float Max(float a, float b) { throw new NotImplementedException(); }
        public static float Sign(float f) { throw new NotImplementedException(); }
        public static int RoundToInt(float f) { throw new NotImplementedException(); }
        public static int Clamp(int value, int min, int max) { throw new NotImplementedException(); }
    }
}
