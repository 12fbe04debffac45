using System;
using System.Collections.Generic;
using UnityEngine;

public class BudgeSprite : MonoBehaviour
{
    public BudgeSpriteAtlasData AtlasData { get { throw new NotImplementedException(); } }
    public int SpriteId { get { throw new NotImplementedException(); } }
    public void SwitchCollectionAndSprite(BudgeSpriteAtlasData atlasData, int spriteId) { }
    public void SwitchCollectionAndSprite(BudgeSpriteAtlasData atlasData, string spriteName) { }
}
