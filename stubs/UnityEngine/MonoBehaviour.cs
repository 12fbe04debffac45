using System;
using System.Collections;

namespace UnityEngine
{
    /// `enabled` really lives on UnityEngine.Behaviour; folded in here because Behaviour is never named.
    public partial class MonoBehaviour : Component
    {
        public bool enabled { get { throw new NotImplementedException(); } set { } }
        public void StartCoroutine(IEnumerator routine) { throw new NotImplementedException(); }
        public void StopAllCoroutines() { throw new NotImplementedException(); }
    }
}
