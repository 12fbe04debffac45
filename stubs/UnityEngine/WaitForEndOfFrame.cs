using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class WaitForEndOfFrame { }
}
