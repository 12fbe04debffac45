using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Button events sent after the button's states. ON_CLICK_NOTIFY follows every click.
/// </summary>
public enum eButtonEvent
{
    /// <summary>
    /// Kept apart from every ButtonComponent.ButtonState value: observers unbox a button's
    /// notification as either enum, and an unboxed enum keeps its number.
    /// </summary>
    ON_CLICK_NOTIFY = 100,
}
