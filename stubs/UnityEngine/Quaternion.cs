using System;
using System.Collections;

namespace UnityEngine
{
    public partial struct Quaternion { }
}
