using System;
using System.Collections.Generic;
using UnityEngine;

public class DippingController : Subject
{
    public enum eDippingEvent
    {
        DIP_COMPLETED,
        DIP_SEQUENCE_COMPLETED,
        DRAG_BEGAN,
        DRAG_RELEASE_OUTSIDE_TARGET_ZONE,
    }

    public void Init(Bowl bowl) { }
}
