using System;
using System.Collections.Generic;
using UnityEngine;

/// PLACEHOLDER NAME: element type of BudgeSpriteAtlasData.SpriteDataList (never named in the files).
public class BudgeSpriteData
{
    public string name;
}
