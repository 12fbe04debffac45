using System;
using System.Collections.Generic;
using UnityEngine;

/// Only tested with `subject is AnimationEventListener` in Oven.OnNotify.
public class AnimationEventListener : Subject
{
}
