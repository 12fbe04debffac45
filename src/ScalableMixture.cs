using System;
using System.Collections.Generic;
using UnityEngine;

public class ScalableMixture : MonoBehaviour
{
    public Volume m_LiquidVolume;
    public Volume m_MixedPowderVolume;
    protected Volume m_PowderVolume;
    protected MixtureLayer m_LiquidVortex;
    protected float m_VortexOpacity;
    protected Color m_MixColor;

    public Color MixColor { set { } }
    public virtual float VortexOpacity { get { throw new NotImplementedException(); } set { } }
    public bool EggLayerEnabled { set { } }
    public bool ContainsMeltingIngredientUnmelt { set { } }

    protected virtual void OnDestroy() { }
    public virtual void Reset() { }
    public virtual void OnSpecialIngredientRemoved(SpecialIngredient specialIngredient) { }
    public virtual void UpdateContentAverageTint(float liquidRatio, float powderRatio, Color averageTint) { }
    protected virtual void SetLiquidVolumeRatio(float ratio) { }
    protected virtual void RotateBy(float angle) { }
    protected virtual void EnableLiquidVortex() { }

    public void Mix(float rotationVelocity, float deltaAngle, float mixedRatio) { }
    public void StopMixingSlowly() { }
    public float GetHighestVolumeSize() { throw new NotImplementedException(); }
    public Volume GetHighestContentVolumeBetweenLiquidAndMixedPowder() { throw new NotImplementedException(); }
    public float GetHighestRatioBetweenLiquidAndMixedPowder() { throw new NotImplementedException(); }
}
