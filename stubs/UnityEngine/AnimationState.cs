using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class AnimationState
    {
        public float speed { get { throw new NotImplementedException(); } set { } }
        public float time { get { throw new NotImplementedException(); } set { } }
        public float length { get { throw new NotImplementedException(); } }
    }
}
