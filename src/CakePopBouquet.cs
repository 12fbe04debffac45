/*
 * Copies the look of a single dipped cake pop onto every pop in a bouquet. Copy looks up the
 * source dessert by m_CopyFromID. CopyContentFromCakePop then passes the source's dip material,
 * stick sprite and sprinkle renderer to three setters, and each setter applies its value to all
 * the matching parts in the lists. SetStick and SetSprinkles do nothing when their source is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CakePopBouquet : Dessert
{
    protected const string STICK_ANCHOR_ID = "StickAnchor";
    /// <summary>
    /// Each channel is written as a 0–255 value divided by 255 to fit Unity's 0–1 range, e.g.
    /// 108/255 ≈ 0.42.
    /// </summary>
    protected static readonly Color CAKE_POP_BALL_COLOR = new Color(108.0f / 255.0f, 65.0f / 255.0f, 31.0f / 255.0f);

    public List<BudgeSprite> m_ChocolateDips = new List<BudgeSprite>();
    public List<BudgeSprite> m_StickAnchors = new List<BudgeSprite>();
    public List<Renderer> m_SprinkleRenderers = new List<Renderer>();

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_ChocolateDips != null)
        {
            m_ChocolateDips.Clear();
            m_ChocolateDips = null;
        }

        if (m_StickAnchors != null)
        {
            m_StickAnchors.Clear();
            m_StickAnchors = null;
        }

        if (m_SprinkleRenderers != null)
        {
            m_SprinkleRenderers.Clear();
            m_SprinkleRenderers = null;
        }
    }

    #region Implementation of CakePop
    public override void Copy()
    {
        if (!string.IsNullOrEmpty(m_CopyFromID))
        {
            // The as cast gives null when the stored dessert is not a CakePopZoomIn, and
            // CopyContentFromCakePop then leaves the bouquet unchanged.
            CakePopZoomIn cakePop = RecipeManager.Instance.DessertsInRecipe[m_CopyFromID] as CakePopZoomIn;
            CopyContentFromCakePop(cakePop);
        }
    }
    #endregion Implementation of CakePop

    #region Protected Method
    protected virtual void CopyContentFromCakePop(CakePopZoomIn cakePopZoomIn)
    {
        if (cakePopZoomIn != null)
        {
            // The dip colors are read from the source's chocolate layer material, which holds the
            // three shader colors SetDipColor copies.
            SetDipColor(cakePopZoomIn.m_ChocolateLayer.renderer.material);
            SetStick(cakePopZoomIn.m_Stick);
            SetSprinkles(cakePopZoomIn.m_SprinkleRenderer);
        }
    }

    public virtual void SetDipColor(Material cakePopMaterial)
    {
        foreach (var chocolateDip in m_ChocolateDips)
        {
            chocolateDip.renderer.material.SetColor("_BaseColor", cakePopMaterial.GetColor("_BaseColor"));
            chocolateDip.renderer.material.SetColor("_HighlightColor", cakePopMaterial.GetColor("_HighlightColor"));
            chocolateDip.renderer.material.SetColor("_OutlineColor", cakePopMaterial.GetColor("_OutlineColor"));

            // The color list is rebuilt on every pass with the same two entries: the copied base
            // color and the fixed ball color. When there are no dips in the list, m_DessertColors
            // is not set at all.
            m_DessertColors = new List<Color>()
            {
                cakePopMaterial.GetColor("_BaseColor"),
                CAKE_POP_BALL_COLOR
            };
        }
    }

    protected virtual void SetStick(BudgeSprite stickSprite)
    {
        if (stickSprite != null)
        {
            foreach (var stickAnchor in m_StickAnchors)
            {
                // Every stick is switched to the same atlas and sprite id, so all sticks in the
                // bouquet match the source stick.
                stickAnchor.SwitchCollectionAndSprite(stickSprite.AtlasData, stickSprite.SpriteId);
            }
        }
    }

    protected virtual void SetSprinkles(Renderer sprinkleRenderer)
    {
        if (sprinkleRenderer != null)
        {
            foreach (var sprinkles in m_SprinkleRenderers)
            {
                // Only the main texture is shared; each renderer keeps its own material and its
                // other settings.
                sprinkles.material.mainTexture = sprinkleRenderer.material.mainTexture;
            }
        }
    }
    #endregion
}
