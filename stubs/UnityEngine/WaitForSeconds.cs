// Part of the Unity engine stand-in: the coroutine instruction that waits for some game time.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine: resumes it once that many seconds of game (scaled) time have passed.
    /// </summary>
    public sealed partial class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
