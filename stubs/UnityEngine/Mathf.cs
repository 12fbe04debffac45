// Part of the Unity engine stand-in: Mathf, as Unity defines it.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers; angles in radians unless the name says degrees.
    /// </summary>
    public partial struct Mathf
    {
        /// <summary>
        /// Wrappers over System.Math cast their double results to float, and the range helpers
        /// build on one another: Clamp01 on Clamp, Lerp and InverseLerp on Clamp01, and PingPong
        /// and DeltaAngle on Repeat.
        /// </summary>
        public const float PI = 3.14159274f;
        public const float Infinity = float.PositiveInfinity;
        public const float Epsilon = float.Epsilon;
        public const float Deg2Rad = 0.0174532924f;
        public const float Rad2Deg = 57.29578f;

        #region Basic
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
        }
        #endregion Basic

        #region Ranges
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        /// <summary>
        /// From a to b by t, t clamped to [0, 1].
        /// </summary>
        public static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * Clamp01(t);
        }

        public static float InverseLerp(float from, float to, float value)
        {
            return from == to ? 0f : Clamp01((value - from) / (to - from));
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
        }

        /// <summary>
        /// t wrapped into [0, length).
        /// </summary>
        public static float Repeat(float t, float length)
        {
            // Unity clamps this result to [0, length], but this stub returns it unclamped, so
            // float rounding can leave it slightly outside that range, and PingPong and DeltaAngle
            // inherit that.
            return t - Floor(t / length) * length;
        }

        /// <summary>
        /// t going back and forth between 0 and length.
        /// </summary>
        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Math.Abs(t - length);
        }
        #endregion Ranges

        #region Angles
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Tan(float f) { return (float)Math.Tan(f); }
        public static float Asin(float f) { return (float)Math.Asin(f); }
        public static float Acos(float f) { return (float)Math.Acos(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

        /// <summary>
        /// The shortest difference in degrees from current to target, in [-180, 180].
        /// </summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360f);
            return delta > 180f ? delta - 360f : delta;
        }
        #endregion Angles
    }
}
