// Part of the Unity engine stand-in: one finger on the screen.
namespace UnityEngine
{
    /// <summary>
    /// One finger on the screen (position in pixels).
    /// </summary>
    public partial struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }
}
