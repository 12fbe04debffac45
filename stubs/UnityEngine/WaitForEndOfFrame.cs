// Part of the Unity engine stand-in: the coroutine instruction that waits for the end of the frame.
namespace UnityEngine
{
    /// <summary>
    /// Yielded by a coroutine: resumes it at the end of the frame, after LateUpdate.
    /// </summary>
    public sealed partial class WaitForEndOfFrame
    {
    }
}
