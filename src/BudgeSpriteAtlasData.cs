using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite atlas: its sprites, by index. An asset, loaded with
/// Resources.Load(path, typeof(BudgeSpriteAtlasData)).
/// </summary>
public class BudgeSpriteAtlasData : UnityEngine.Object
{
    public List<BudgeSpriteData> SpriteDataList = new List<BudgeSpriteData>();
}
