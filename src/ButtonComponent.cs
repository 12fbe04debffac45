using System;
using System.Collections.Generic;
using UnityEngine;

public class ButtonComponent
{
    public enum ButtonState
    {
        CLICKED,
        UP,
        PRESSED,
        RELEASED,
        ROLLOUT,
        TAPPED,
    }
}
