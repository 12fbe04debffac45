using UnityEngine;

/// <summary>
/// The liquid in a container (a blender jar, a glass, a mold). The container is filled up to
/// m_FullRatio of its height, and m_CurrentMixRatio is the share of that content still in it (1 until
/// some is poured out or drunk), so the liquid level is m_FullRatio × m_CurrentMixRatio, from the
/// empty anchor (0) to the full anchor (1). Each frame the liquid top is placed at that level, the
/// liquid sprites are clipped under it and take the tint of the bowl holding them. While the content
/// goes down, the transfer particles (the pouring stream) play.
/// </summary>
public class DynamicLiquidMixture : MonoBehaviour
{
    #region Public variables
    /// <summary>
    /// How full the container is, from 0 to 1.
    /// </summary>
    public float m_FullRatio = 1f;

    /// <summary>
    /// Where the liquid top sits when the container is empty and when it is full.
    /// </summary>
    public Transform m_EmptyLevelAnchor;
    public Transform m_FullLevelAnchor;
    #endregion

    #region Protected variables
    protected float m_CurrentMixRatio = 1f;
    [SerializeField]
    protected BudgeSprite m_LiquidAsset;
    [SerializeField]
    protected BudgeSprite m_BackLiquidAsset;
    [SerializeField]
    protected BudgeSprite m_LiquidTopAsset;
    [SerializeField]
    protected BudgeSprite m_BackLiquidTopAsset;
    [SerializeField]
    protected GameObject m_LiquidTopObject;
    [SerializeField]
    protected ParticleSystem m_TransferParticleSystem;
    #endregion

    #region Private variables
    private Bowl m_Bowl;
    private float m_DisplayedLevel = -1f;
    private bool m_HasColor;
    private Color m_LiquidColor;
    #endregion

    #region Accessors
    /// <summary>
    /// Share of the content still in the container, from 0 to 1.
    /// </summary>
    public float CurrentMixtureRatio
    {
        get { return m_CurrentMixRatio; }
    }
    #endregion

    #region MonoBehaviour
    protected virtual void Start()
    {
        m_Bowl = FindBowl();
        RefreshLiquid();
    }

    protected virtual void OnDestroy()
    {
        m_Bowl = null;
    }

    private void Update()
    {
        RefreshLiquid();
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Sets the share of the content still in the container (clamped to 0..1). Going down plays the
    /// pouring stream; staying or going up stops it.
    /// </summary>
    public virtual void SetMixtureRatio(float ratio)
    {
        float newRatio = Mathf.Clamp01(ratio);
        if (m_TransferParticleSystem != null)
        {
            if (newRatio < m_CurrentMixRatio)
            {
                if (!m_TransferParticleSystem.isPlaying)
                {
                    m_TransferParticleSystem.Play();
                }
            }
            else if (m_TransferParticleSystem.isPlaying)
            {
                m_TransferParticleSystem.Stop();
            }
        }

        m_CurrentMixRatio = newRatio;
        RefreshLiquid();
    }
    #endregion

    #region Protected methods
    /// <summary>
    /// Shows the liquid clipped under its top, or hides it when the container is empty.
    /// </summary>
    protected virtual void UpdateLiquid()
    {
        bool hasLiquid = m_CurrentMixRatio > 0f && m_FullRatio > 0f;
        float topHeight = m_LiquidTopObject.transform.position.y;
        foreach (BudgeSprite liquid in new BudgeSprite[] { m_LiquidAsset, m_BackLiquidAsset })
        {
            if (liquid != null)
            {
                liquid.renderer.enabled = hasLiquid;
                liquid.renderer.material.SetFloat("_PositionMax", topHeight);
            }
        }
    }

    /// <summary>
    /// Places the liquid top at the level (0 empty, 1 full); it is hidden at 0.
    /// </summary>
    protected virtual void UpdateLiquidTop(float ratio)
    {
        Vector3 topPosition = m_LiquidTopObject.transform.position;
        float height = Mathf.Lerp(m_EmptyLevelAnchor.position.y, m_FullLevelAnchor.position.y, ratio);
        m_LiquidTopObject.transform.position = new Vector3(topPosition.x, height, topPosition.z);

        foreach (BudgeSprite top in new BudgeSprite[] { m_LiquidTopAsset, m_BackLiquidTopAsset })
        {
            if (top != null)
            {
                top.renderer.enabled = ratio > 0f;
            }
        }
    }

    /// <summary>
    /// Tints the liquid sprites with the content's average colour.
    /// </summary>
    protected virtual void UpdateLiquidColors(Color averageColor)
    {
        foreach (BudgeSprite liquid in new BudgeSprite[] { m_LiquidAsset, m_BackLiquidAsset, m_LiquidTopAsset, m_BackLiquidTopAsset })
        {
            if (liquid != null)
            {
                SetColor(liquid.renderer, averageColor);
            }
        }
    }

    protected virtual void SetColor(Renderer spriteRenderer, Color color)
    {
        spriteRenderer.material.color = color;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Follows the level and the content's colour; the liquid is only redrawn when they change.
    /// </summary>
    private void RefreshLiquid()
    {
        float level = m_FullRatio * m_CurrentMixRatio;
        if (level != m_DisplayedLevel)
        {
            m_DisplayedLevel = level;
            UpdateLiquidTop(level);
            UpdateLiquid();
        }

        if (m_Bowl != null)
        {
            Color tint = m_Bowl.GetAverageTint();
            if (!m_HasColor || tint.r != m_LiquidColor.r || tint.g != m_LiquidColor.g || tint.b != m_LiquidColor.b || tint.a != m_LiquidColor.a)
            {
                m_HasColor = true;
                m_LiquidColor = tint;
                UpdateLiquidColors(tint);
            }
        }
    }

    /// <summary>
    /// The bowl on this object or its nearest parent holding one (null for a container that is not a
    /// bowl).
    /// </summary>
    private Bowl FindBowl()
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            Bowl bowl = current.GetComponent<Bowl>();
            if (bowl != null)
            {
                return bowl;
            }
        }
        return null;
    }
    #endregion
}
