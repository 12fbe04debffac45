using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameConstants
{
    public const bool PARENT_PAGE_ENABLED = true;
}
