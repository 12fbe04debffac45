using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One sprite of a BudgeSpriteAtlasData.
/// </summary>
public class BudgeSpriteData
{
    public string name;
}
