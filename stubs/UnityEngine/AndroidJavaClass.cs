using System;
using System.Collections;

namespace UnityEngine
{
    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
