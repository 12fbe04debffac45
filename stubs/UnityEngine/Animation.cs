using System;
using System.Collections;

namespace UnityEngine
{
    // ---------------- animation / audio ----------------
    public sealed partial class Animation : Component
    {
        public AnimationState this[string name] { get { throw new NotImplementedException(); } }
        public bool isPlaying { get { throw new NotImplementedException(); } }
        public bool Play() { throw new NotImplementedException(); }
        public bool Play(string animation) { throw new NotImplementedException(); }
        public AnimationState PlayQueued(string animation) { throw new NotImplementedException(); }
        public bool IsPlaying(string name) { throw new NotImplementedException(); }
        public void Stop() { }
    }
}
