using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { throw new NotImplementedException(); } }
        public static Vector3 one { get { throw new NotImplementedException(); } }
        public Vector3 normalized { get { throw new NotImplementedException(); } }
        public static float Distance(Vector3 a, Vector3 b) { throw new NotImplementedException(); }
        public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { throw new NotImplementedException(); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { throw new NotImplementedException(); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { throw new NotImplementedException(); }
        public static Vector3 operator *(Vector3 a, float d) { throw new NotImplementedException(); }
        public static Vector3 operator /(Vector3 a, float d) { throw new NotImplementedException(); }
        public static bool operator ==(Vector3 lhs, Vector3 rhs) { throw new NotImplementedException(); }
        public static bool operator !=(Vector3 lhs, Vector3 rhs) { throw new NotImplementedException(); }
        // Equals/GetHashCode only keep the ==/!= pair warning-free (CS0660/CS0661).
        public override bool Equals(object other) { throw new NotImplementedException(); }
        public override int GetHashCode() { throw new NotImplementedException(); }
    }
}
