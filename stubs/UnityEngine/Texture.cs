using System;
using System.Collections;

namespace UnityEngine
{
    public class Texture : Object { }
}
