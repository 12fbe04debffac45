using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct Mathf
    {
        public const float Deg2Rad = 0.0174532924f;
        public const float Rad2Deg = 57.29578f;
        public static float Abs(float f) { throw new NotImplementedException(); }
        public static float Min(float a, float b) { throw new NotImplementedException(); }
        public static float Clamp(float value, float min, float max) { throw new NotImplementedException(); }
        public static float Clamp01(float value) { throw new NotImplementedException(); }
        public static float Lerp(float from, float to, float t) { throw new NotImplementedException(); }
        public static float Sin(float f) { throw new NotImplementedException(); }
        public static float Cos(float f) { throw new NotImplementedException(); }
        public static float Atan2(float y, float x) { throw new NotImplementedException(); }
        public static float DeltaAngle(float current, float target) { throw new NotImplementedException(); }
        public static float PingPong(float t, float length) { throw new NotImplementedException(); }
        public static float Ceil(float f) { throw new NotImplementedException(); }
    }
}
