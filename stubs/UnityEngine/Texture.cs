using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Texture : Object { }
}
