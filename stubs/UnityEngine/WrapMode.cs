// Part of the Unity engine stand-in: what an animation state does at the end of its clip.
namespace UnityEngine
{
    public enum WrapMode
    {
        /// <summary>Stops at the end of the clip (as Once).</summary>
        Default = 0,
        /// <summary>Stops at the end of the clip and rewinds.</summary>
        Once = 1,
        /// <summary>Plays on past the end (time keeps growing).</summary>
        Loop = 2,
    }
}
