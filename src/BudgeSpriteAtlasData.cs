using System;
using System.Collections.Generic;
using UnityEngine;

/// Loaded with Resources.Load(..., typeof(BudgeSpriteAtlasData)) as BudgeSpriteAtlasData => a UnityEngine.Object.
public class BudgeSpriteAtlasData : UnityEngine.Object
{
    public List<BudgeSpriteData> SpriteDataList;
}
