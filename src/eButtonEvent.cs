using System;
using System.Collections.Generic;
using UnityEngine;

public enum eButtonEvent
{
    ON_CLICK_NOTIFY,
}
