using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class Application
    {
        public static string persistentDataPath { get { throw new NotImplementedException(); } }
    }
}
