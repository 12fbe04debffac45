using UnityEngine;

/// <summary>
/// One touch as handed to an ITouchable: where the finger is, in screen pixels (receivers convert
/// it to world space through the main camera), and the seconds since the previous event of the
/// same finger (0 for a touch that just began).
/// </summary>
public class TouchEvent
{
    public Vector2 position;
    public float deltaTime;
}
