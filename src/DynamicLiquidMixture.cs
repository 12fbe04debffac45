using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicLiquidMixture : MonoBehaviour
{
    protected float m_CurrentMixRatio;
    /// Sprite-like fields (only .renderer used); BudgeSprite is a guess.
    protected BudgeSprite m_LiquidAsset;
    protected BudgeSprite m_BackLiquidAsset;
    protected BudgeSprite m_LiquidTopAsset;
    protected BudgeSprite m_BackLiquidTopAsset;
    protected GameObject m_LiquidTopObject;
    protected ParticleSystem m_TransferParticleSystem;

    /// GUESS: BowlTransferController.m_MixtureController is typed DynamicLiquidMixture here;
    /// these two members are what is read/written through it.
    public float m_FullRatio;
    public float CurrentMixtureRatio { get { throw new NotImplementedException(); } }

    protected virtual void Start() { }
    protected virtual void OnDestroy() { }
    public virtual void SetMixtureRatio(float ratio) { }
    protected virtual void UpdateLiquid() { }
    protected virtual void UpdateLiquidTop(float ratio) { }
    protected virtual void UpdateLiquidColors(Color averageColor) { }
    protected virtual void SetColor(Renderer spriteRenderer, Color color) { }
}
