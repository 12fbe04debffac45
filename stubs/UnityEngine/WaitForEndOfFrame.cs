using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForEndOfFrame { }
}
