using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { throw new NotImplementedException(); } }
        public static Color clear { get { throw new NotImplementedException(); } }
    }
}
