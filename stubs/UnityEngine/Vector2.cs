using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- math ----------------
    public partial struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { throw new NotImplementedException(); } }
        public float magnitude { get { throw new NotImplementedException(); } }
        public static float Distance(Vector2 a, Vector2 b) { throw new NotImplementedException(); }
        public static float Angle(Vector2 from, Vector2 to) { throw new NotImplementedException(); }
        public static implicit operator Vector2(Vector3 v) { throw new NotImplementedException(); }
    }
}
