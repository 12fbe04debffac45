using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Shader : Object
    {
        public static Shader Find(string name) { throw new NotImplementedException(); }
    }
}
