using System;
using System.Collections;

namespace UnityEngine
{
    public struct Quaternion { }
}
