/*
 * Mixture that caches the transfer particles' starting lifetime at Start and then scales it with
 * the clamped mix ratio. It hides the smoothie liquid and top sprites when the ratio falls to
 * zero.
 */
using UnityEngine;

public class SmoothieLiquidMixture : DynamicLiquidMixture
{
	protected const float DEFAULT_PARTICLE_LIFETIME_FACTOR = 1.2f;

	public BudgeSprite m_SmoothieLiquid;

	public BudgeSprite m_SmoothieTopLiquid;

	protected float m_ParticleLifeTime;

	public float m_ParticleLifeTimeFactor = DEFAULT_PARTICLE_LIFETIME_FACTOR;

	protected override void Start()
	{
		if (m_TransferParticleSystem)
		{
			m_ParticleLifeTime = m_TransferParticleSystem.startLifetime;
		}
		base.Start();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_SmoothieLiquid = null;
	}

	public override void SetMixtureRatio(float ratio)
	{
		base.SetMixtureRatio(ratio);
		float clampedRatio = Mathf.Clamp01(ratio);
		if (m_TransferParticleSystem)
		{
			// Lifetime stays between the cached value divided by the factor and the cached value.
			// Example: cached 2 and factor 1.2 give a range of 1.667–2, so a ratio of 0.5 gives 1,
			// which clamps up to 1.667.
			m_TransferParticleSystem.startLifetime = Mathf.Clamp(clampedRatio * m_ParticleLifeTime, m_ParticleLifeTime / m_ParticleLifeTimeFactor, m_ParticleLifeTime);
		}
	}

	protected override void UpdateLiquid()
	{
		base.UpdateLiquid();
		if (m_CurrentMixRatio <= 0f)
		{
			m_SmoothieLiquid.renderer.enabled = false;
		}
		else if (m_SmoothieLiquid.renderer.enabled)
		{
			// This runs only while the renderer is already enabled, and nothing in this class
			// turns it back on. It clips at the top object's exact height.
			m_SmoothieLiquid.renderer.material.SetFloat("_PositionMax", m_LiquidTopObject.transform.position.y);
		}
	}

	protected override void UpdateLiquidTop(float ratio)
	{
		// The top sprite is hidden before the base update, and this override never re-enables it
		// for positive ratios.
		if (ratio <= 0f)
		{
			m_SmoothieTopLiquid.renderer.enabled = false;
		}
		base.UpdateLiquidTop(ratio);
	}
}
