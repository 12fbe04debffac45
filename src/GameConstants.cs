using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build-wide switches of the game.
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// The parent page (and the buttons leading to it) is part of this build.
    /// </summary>
    public const bool PARENT_PAGE_ENABLED = true;
}
