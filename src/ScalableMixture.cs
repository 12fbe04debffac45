using UnityEngine;

/// <summary>
/// A bowl's content seen from above: a liquid volume, a powder volume and a mixed-powder volume
/// scaled by how much of each the bowl holds, and a liquid vortex that turns while the player stirs.
/// Mixing turns the powder into mixed powder, blends the layers toward the mixed colour and melts
/// what has to melt into the liquid.
/// </summary>
public class ScalableMixture : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Stirring speed, in degrees per second, at which the vortex is fully opaque.
    /// </summary>
    protected const float FULL_VORTEX_VELOCITY = 360f;

    /// <summary>
    /// Fastest turn kept for the vortex, in degrees per second.
    /// </summary>
    protected const float MAX_VORTEX_VELOCITY = 1080f;

    /// <summary>
    /// Degrees per second the vortex loses each second once the stirring stops.
    /// </summary>
    protected const float VORTEX_DECELERATION = 360f;

    /// <summary>
    /// Name of the optional child drawing the egg yolks until they are mixed in.
    /// </summary>
    protected const string EGG_LAYER_NAME = "EggLayer";

    #endregion

    #region Members

    public Volume m_LiquidVolume;
    public Volume m_MixedPowderVolume;

    [SerializeField]
    protected Volume m_PowderVolume;

    [SerializeField]
    protected MixtureLayer m_LiquidVortex;

    protected float m_VortexOpacity;
    protected Color m_MixColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Liquid and powder ratios of the bowl's content, as last given by UpdateContent.
    /// </summary>
    protected float m_LiquidRatio;
    protected float m_PowderRatio;

    /// <summary>
    /// How mixed the content is, 0 to 1.
    /// </summary>
    protected float m_MixedRatio;

    /// <summary>
    /// Signed turning speed of the vortex in degrees per second.
    /// </summary>
    protected float m_RotationVelocity;
    protected bool m_IsStoppingSlowly;

    protected bool m_EggLayerEnabled;
    protected bool m_ContainsMeltingIngredientUnmelt;

    private bool m_HasOwnTints;
    private Color m_LiquidOwnTint;
    private Color m_PowderOwnTint;

    #endregion

    #region Properties

    /// <summary>
    /// Colour the whole content turns to once mixed (the average tint of what the bowl holds).
    /// </summary>
    public Color MixColor
    {
        set
        {
            m_MixColor = value;
            ApplyLayerTints();
            // Re-applied so the vortex takes the new colour at its current opacity.
            VortexOpacity = m_VortexOpacity;
        }
    }

    /// <summary>
    /// Opacity of the liquid vortex, 0 to 1; the vortex is drawn in the mix colour.
    /// </summary>
    public virtual float VortexOpacity
    {
        get
        {
            return m_VortexOpacity;
        }
        set
        {
            m_VortexOpacity = Mathf.Clamp01(value);
            if (m_LiquidVortex != null)
            {
                Color vortexColor = m_MixColor;
                vortexColor.a = m_VortexOpacity * m_MixColor.a;
                m_LiquidVortex.Tint = vortexColor;
            }
        }
    }

    /// <summary>
    /// Shows the egg layer (the bowl holds eggs); it disappears once the content is fully mixed.
    /// </summary>
    public bool EggLayerEnabled
    {
        set
        {
            m_EggLayerEnabled = value;
            UpdateEggLayer();
        }
    }

    /// <summary>
    /// Whether the bowl holds ingredients still to melt: mixing then raises the liquid with the
    /// mixed ratio.
    /// </summary>
    public bool ContainsMeltingIngredientUnmelt
    {
        set
        {
            m_ContainsMeltingIngredientUnmelt = value;
        }
    }

    #endregion

    #region MonoBehaviour

    protected virtual void Update()
    {
        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        if (m_IsStoppingSlowly)
        {
            float speed = Mathf.Abs(m_RotationVelocity) - (VORTEX_DECELERATION * Time.deltaTime);
            if (speed <= 0f)
            {
                m_RotationVelocity = 0f;
                m_IsStoppingSlowly = false;
                VortexOpacity = 0f;
            }
            else
            {
                m_RotationVelocity = (m_RotationVelocity < 0f) ? -speed : speed;
                RotateBy(m_RotationVelocity * Time.deltaTime);
                VortexOpacity = speed / FULL_VORTEX_VELOCITY;
            }
        }
    }

    protected virtual void OnDestroy()
    {
        m_LiquidVolume = null;
        m_MixedPowderVolume = null;
        m_PowderVolume = null;
        m_LiquidVortex = null;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Back to the unmixed content: no vortex, the volumes as the ingredients left them, the egg
    /// layer shown again.
    /// </summary>
    public virtual void Reset()
    {
        m_MixedRatio = 0f;
        m_RotationVelocity = 0f;
        m_IsStoppingSlowly = false;
        VortexOpacity = 0f;

        SetLiquidVolumeRatio(m_LiquidRatio);
        if (m_PowderVolume != null)
        {
            m_PowderVolume.Ratio = m_PowderRatio;
        }
        if (m_MixedPowderVolume != null)
        {
            m_MixedPowderVolume.Ratio = 0f;
        }

        ApplyLayerTints();
        UpdateEggLayer();
    }

    /// <summary>
    /// A special ingredient left the bowl. The base mixture keeps no special ingredients, so there is
    /// nothing to forget here.
    /// </summary>
    public virtual void OnSpecialIngredientRemoved(SpecialIngredient specialIngredient)
    {
    }

    /// <summary>
    /// The bowl's content changed: keeps the liquid and powder ratios that mixing reads, then shows
    /// them with the average tint of everything in it.
    /// </summary>
    public void UpdateContent(float liquidRatio, float powderRatio, Color averageTint)
    {
        m_LiquidRatio = liquidRatio;
        m_PowderRatio = powderRatio;
        UpdateContentAverageTint(liquidRatio, powderRatio, averageTint);
    }

    /// <summary>
    /// Shows the liquid and powder ratios and the average tint of everything in the bowl.
    /// </summary>
    public virtual void UpdateContentAverageTint(float liquidRatio, float powderRatio, Color averageTint)
    {
        MixColor = averageTint;
        SetLiquidVolumeRatio(liquidRatio);

        if (m_PowderVolume != null)
        {
            m_PowderVolume.Ratio = powderRatio;
        }
        if (m_MixedPowderVolume != null)
        {
            m_MixedPowderVolume.Ratio = powderRatio * m_MixedRatio;
        }
    }

    /// <summary>
    /// One stirring move: the vortex turns by the move's angle at the given speed, and the content
    /// takes the tool's mixed ratio. A move with no speed and no angle (the tool released) lets the
    /// vortex slow down and fade.
    /// </summary>
    public void Mix(float rotationVelocity, float deltaAngle, float mixedRatio)
    {
        m_MixedRatio = Mathf.Clamp01(mixedRatio);
        UpdateMixedContent();

        if (rotationVelocity == 0f && deltaAngle == 0f)
        {
            StopMixingSlowly();
            return;
        }

        m_IsStoppingSlowly = false;
        m_RotationVelocity = Mathf.Clamp(rotationVelocity, -MAX_VORTEX_VELOCITY, MAX_VORTEX_VELOCITY);

        EnableLiquidVortex();
        RotateBy(deltaAngle);
        VortexOpacity = Mathf.Abs(m_RotationVelocity) / FULL_VORTEX_VELOCITY;
    }

    /// <summary>
    /// The vortex keeps turning, slows down and fades out.
    /// </summary>
    public void StopMixingSlowly()
    {
        m_IsStoppingSlowly = true;
    }

    /// <summary>
    /// Radius of the largest volume, in world units.
    /// </summary>
    public float GetHighestVolumeSize()
    {
        float size = 0f;
        Volume[] volumes = new Volume[] { m_LiquidVolume, m_PowderVolume, m_MixedPowderVolume };
        foreach (Volume volume in volumes)
        {
            if (volume != null && volume.Size > size)
            {
                size = volume.Size;
            }
        }
        return size;
    }

    /// <summary>
    /// The fuller of the liquid and mixed-powder volumes; the liquid one when they are equal or when
    /// there is no mixed-powder volume.
    /// </summary>
    public Volume GetHighestContentVolumeBetweenLiquidAndMixedPowder()
    {
        if (m_MixedPowderVolume != null && (m_LiquidVolume == null || m_MixedPowderVolume.Ratio > m_LiquidVolume.Ratio))
        {
            return m_MixedPowderVolume;
        }
        return m_LiquidVolume;
    }

    /// <summary>
    /// Ratio of the fuller of the liquid and mixed-powder volumes.
    /// </summary>
    public float GetHighestRatioBetweenLiquidAndMixedPowder()
    {
        Volume volume = GetHighestContentVolumeBetweenLiquidAndMixedPowder();
        return volume != null ? volume.Ratio : 0f;
    }

    #endregion

    #region Protected Methods

    protected virtual void SetLiquidVolumeRatio(float ratio)
    {
        if (m_LiquidVolume != null)
        {
            m_LiquidVolume.Ratio = ratio;
        }
    }

    protected virtual void RotateBy(float angle)
    {
        if (m_LiquidVortex != null)
        {
            m_LiquidVortex.transform.localEulerAngles += new Vector3(0f, 0f, angle * m_LiquidVortex.m_RotationScale);
        }
    }

    protected virtual void EnableLiquidVortex()
    {
        if (m_LiquidVortex != null && m_LiquidVortex.renderer != null)
        {
            m_LiquidVortex.renderer.enabled = true;
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The powder turns into mixed powder with the mixed ratio, and melting ingredients turn into
    /// liquid with it.
    /// </summary>
    private void UpdateMixedContent()
    {
        if (m_MixedPowderVolume != null)
        {
            m_MixedPowderVolume.Ratio = m_PowderRatio * m_MixedRatio;
        }

        if (m_ContainsMeltingIngredientUnmelt && m_LiquidVolume != null)
        {
            float meltedRatio = m_LiquidRatio * m_MixedRatio;
            if (meltedRatio > m_LiquidVolume.Ratio)
            {
                m_LiquidVolume.Ratio = meltedRatio;
            }
        }

        ApplyLayerTints();
        UpdateEggLayer();
    }

    /// <summary>
    /// The liquid and powder layers go from their own colours to the mix colour as the content
    /// mixes; the mixed powder is the mix colour.
    /// </summary>
    private void ApplyLayerTints()
    {
        MixtureLayer liquidLayer = GetLayer(m_LiquidVolume);
        MixtureLayer powderLayer = GetLayer(m_PowderVolume);
        MixtureLayer mixedPowderLayer = GetLayer(m_MixedPowderVolume);

        if (!m_HasOwnTints)
        {
            m_HasOwnTints = true;
            m_LiquidOwnTint = liquidLayer != null ? liquidLayer.Tint : m_MixColor;
            m_PowderOwnTint = powderLayer != null ? powderLayer.Tint : m_MixColor;
        }

        if (liquidLayer != null)
        {
            liquidLayer.Tint = LerpColor(m_LiquidOwnTint, m_MixColor, m_MixedRatio);
        }
        if (powderLayer != null)
        {
            powderLayer.Tint = LerpColor(m_PowderOwnTint, m_MixColor, m_MixedRatio);
        }
        if (mixedPowderLayer != null)
        {
            mixedPowderLayer.Tint = m_MixColor;
        }
    }

    private void UpdateEggLayer()
    {
        Transform eggLayer = BakingUtils.FindTransformInHierarchy(transform, EGG_LAYER_NAME);
        if (eggLayer != null)
        {
            eggLayer.gameObject.SetActive(m_EggLayerEnabled && m_MixedRatio < 1f);
        }
    }

    private static MixtureLayer GetLayer(Volume volume)
    {
        return (volume != null && volume.m_Volume != null) ? volume.m_Volume.GetComponentInChildren<MixtureLayer>() : null;
    }

    private static Color LerpColor(Color from, Color to, float t)
    {
        return new Color(Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
    }

    #endregion
}
