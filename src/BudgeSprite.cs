using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite picked by index from a sprite atlas (BudgeSpriteAtlasData). The art is a placeholder: only
/// which atlas and sprite are shown is kept; the object's renderer stands for the drawn sprite.
/// </summary>
public class BudgeSprite : MonoBehaviour
{
    #region Members
    public BudgeSpriteAtlasData m_AtlasData;
    public int m_SpriteId;
    #endregion Members

    #region Properties
    public BudgeSpriteAtlasData AtlasData
    {
        get { return m_AtlasData; }
    }

    public int SpriteId
    {
        get { return m_SpriteId; }
    }
    #endregion Properties

    #region Public Methods
    public void SwitchCollectionAndSprite(BudgeSpriteAtlasData atlasData, int spriteId)
    {
        m_AtlasData = atlasData;
        m_SpriteId = spriteId;
    }

    /// <summary>
    /// Shows the sprite of that name from the atlas; a name the atlas lacks changes nothing.
    /// </summary>
    public void SwitchCollectionAndSprite(BudgeSpriteAtlasData atlasData, string spriteName)
    {
        int spriteId = atlasData.SpriteDataList.FindIndex(data => data.name == spriteName);
        if (spriteId >= 0)
        {
            SwitchCollectionAndSprite(atlasData, spriteId);
        }
    }
    #endregion Public Methods
}
