using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Special ingredient that melts into the mixture while the bowl is stirred. It takes over the fallen
/// pieces of the ingredient object that poured it, which shrink as they melt and disappear once
/// melted.
/// </summary>
public class MeltingSpecialIngredient : SpecialIngredient
{
    #region Constants

    /// <summary>
    /// Clip played on the pieces when they start melting, when their animation has one.
    /// </summary>
    public const string MELTING_ANIMATION_NAME = "Melting";

    #endregion

    #region Members

    protected List<Animation> m_MeltingAnimations = new List<Animation>();
    protected List<Vector3> m_InitialScales = new List<Vector3>();

    protected float m_MixedRatio;
    protected bool m_HasMelt;
    protected bool m_IsMelting;

    #endregion

    #region Properties

    /// <summary>
    /// Whether the ingredient has completely melted.
    /// </summary>
    public bool HasMelt
    {
        get { return m_HasMelt; }
    }

    /// <summary>
    /// How far the ingredient has melted, 0 to 1.
    /// </summary>
    public float MixedRatio
    {
        get { return m_MixedRatio; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Starts melting the pieces: their melting clip plays once.
    /// </summary>
    public void PlayMeltingAnimation()
    {
        if (m_IsMelting)
        {
            return;
        }

        m_IsMelting = true;
        foreach (Animation meltingAnimation in m_MeltingAnimations)
        {
            if (meltingAnimation != null && meltingAnimation[MELTING_ANIMATION_NAME] != null)
            {
                meltingAnimation.Play(MELTING_ANIMATION_NAME);
            }
        }
    }

    /// <summary>
    /// Takes over the pieces animated by the given animation: they move under this ingredient,
    /// keeping where they lie, so they stay in the bowl when the ingredient object leaves.
    /// </summary>
    public void AddMeltingAnimation(Animation animation)
    {
        if (animation == null || m_MeltingAnimations.Contains(animation))
        {
            return;
        }

        animation.transform.parent = transform;
        m_MeltingAnimations.Add(animation);
        m_InitialScales.Add(animation.transform.localScale);
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// The bowl was stirred up to the given mixed ratio: the pieces shrink with it and are gone once
    /// it reaches 1. The ratio never goes back down.
    /// </summary>
    internal void Melt(float mixedRatio)
    {
        if (m_HasMelt || mixedRatio <= m_MixedRatio)
        {
            return;
        }

        m_MixedRatio = Mathf.Clamp01(mixedRatio);

        for (int i = 0; i < m_MeltingAnimations.Count; ++i)
        {
            if (m_MeltingAnimations[i] != null)
            {
                m_MeltingAnimations[i].transform.localScale = m_InitialScales[i] * (1f - m_MixedRatio);
            }
        }

        if (m_MixedRatio >= 1f)
        {
            m_HasMelt = true;
            foreach (Animation meltingAnimation in m_MeltingAnimations)
            {
                if (meltingAnimation != null)
                {
                    meltingAnimation.gameObject.SetActive(false);
                }
            }
        }
    }

    #endregion
}
