using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Button notifications. A UIButton sends PRESSED when a touch starts on it, ROLLOUT when the touch
/// leaves it (or drags away) before release, and on a release over it RELEASED, CLICKED and UP, then
/// TAPPED when the press was short.
/// </summary>
public class ButtonComponent
{
    public enum ButtonState
    {
        UP,
        PRESSED,
        RELEASED,
        ROLLOUT,
        CLICKED,
        TAPPED,
    }
}
