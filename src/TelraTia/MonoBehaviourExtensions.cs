using System.Collections;
using UnityEngine;

namespace TelraTia.Extensions
{
    /// <summary>
    /// Coroutine helpers for behaviours.
    /// </summary>
    public static class MonoBehaviourExtensions
    {
        /// <summary>
        /// Starts a coroutine on the behaviour; when stopPrevious is set, those it runs are stopped first.
        /// </summary>
        public static void StartStoppableCoroutine(this MonoBehaviour behaviour, IEnumerator routine, bool stopPrevious)
        {
            if (stopPrevious)
            {
                behaviour.StopAllCoroutines();
            }

            behaviour.StartCoroutine(routine);
        }
    }
}
