using System;
using System.Collections;

namespace UnityEngine
{
    public sealed partial class ParticleSystem : Component
    {
        public float startDelay { get { throw new NotImplementedException(); } set { } }
        public float startLifetime { get { throw new NotImplementedException(); } set { } }
        public float startSpeed { get { throw new NotImplementedException(); } set { } }
        public float startSize { get { throw new NotImplementedException(); } set { } }
        public Color startColor { get { throw new NotImplementedException(); } set { } }
        public float duration { get { throw new NotImplementedException(); } }
        public float time { get { throw new NotImplementedException(); } set { } }
        public bool isPlaying { get { throw new NotImplementedException(); } }
        public bool enableEmission { get { throw new NotImplementedException(); } set { } }
        public void Play() { }
        public void Stop() { }
    }
}
