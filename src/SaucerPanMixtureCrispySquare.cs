/*
 * Specialises the saucer pan mixture for a recipe where adding cereal switches the look from the
 * liquid vortex to a separate mix vortex and mix layer. Cereal counts as added whenever the powder
 * volume ratio is above zero. That test decides which vortex rotates, whether the liquid vortex is
 * enabled or visible, and whether the mix materials take the cereal ingredient's tint.
 */
using UnityEngine;

public class SaucerPanMixtureCrispySquare : SaucerPanMixture 
{
	public const string LAST_INGREDIENT_TO_MIX = "Cereal";

	public Volume m_MixVolume;
	public MixtureLayer m_MixVortex;
	public MixtureLayer m_MixLayer;

	public MixtureLayer m_LiquidLayer;
	public MixtureLayer m_PowderLayer;

	public override float VortexOpacity
	{
		get
		{
			return m_VortexOpacity;
		}
		set
		{
			if(null != m_LiquidVortex)
			{
				m_VortexOpacity = Mathf.Clamp01(value);
				Color newColor = m_LiquidVortex.Tint;
				// Once cereal is in, the liquid vortex is made fully transparent; otherwise its
				// alpha is the clamped opacity times the mix color alpha.
				newColor.a = IsCerealAdded() == true ? 0f : m_VortexOpacity * m_MixColor.a;
				m_LiquidVortex.Tint = newColor;
			}

			if(null != m_MixVortex)
			{
				m_VortexOpacity = Mathf.Clamp01(value);
				Color baseColor = m_MixVortex.renderer.material.GetColor("_BaseColor");
				Color highlightColor = m_MixVortex.renderer.material.GetColor("_HighlightColor");
				Color outlineColor = m_MixVortex.renderer.material.GetColor("_OutlineColor");
				
				baseColor.a = m_VortexOpacity * m_MixColor.a;
				highlightColor.a = m_VortexOpacity * m_MixColor.a;
				outlineColor.a = m_VortexOpacity * m_MixColor.a;
				
				m_MixVortex.renderer.material.SetColor("_BaseColor", baseColor);
				m_MixVortex.renderer.material.SetColor("_HighlightColor", highlightColor);
				m_MixVortex.renderer.material.SetColor("_OutlineColor", outlineColor);
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_MixVolume = null;
		m_MixVortex = null;
	}

	public override void Reset()
	{
		base.Reset();
		m_MixVortex.renderer.enabled = false;
		m_MixVolume.Ratio = 0f;
	}

	public override void UpdateContentAverageTint(float liquidRatio, float powderRatio, Color averageTint)
	{
		//specific only to crispy square the mix color depends on the liquid ratio as well when there is no cereal added
		Color newColor = averageTint;
		if(!IsCerealAdded())
		{
			// Before cereal is added, the mix alpha scales with the liquid ratio and reaches full
			// strength at 0.2; for example, a ratio of 0.1 gives half of averageTint.a.
			newColor.a = averageTint.a * Mathf.Clamp01(m_LiquidVolume.Ratio/RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION);
		}
		MixColor = newColor;

		SetLiquidVolumeRatio(liquidRatio);
		if(null != m_PowderVolume)
		{
			m_PowderVolume.Ratio = powderRatio;
		}

		if(IsCerealAdded())
		{
			// The cereal tint is looked up by LAST_INGREDIENT_TO_MIX, and the highlight and
			// outline colors are derived from it by the same 0.2 amount used as the melting
			// threshold.
			Color cerealTint = RecipeManager.Instance.Ingredients[LAST_INGREDIENT_TO_MIX].Tint;
			m_MixLayer.renderer.material.SetColor("_BaseColor", cerealTint);
			m_MixLayer.renderer.material.SetColor("_HighlightColor", cerealTint.Lighten(RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION));
			m_MixLayer.renderer.material.SetColor("_OutlineColor", cerealTint.Darken(RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION));

			m_MixVortex.renderer.material.SetColor("_BaseColor", cerealTint);
			m_MixVortex.renderer.material.SetColor("_HighlightColor", cerealTint.Lighten(RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION));
			m_MixVortex.renderer.material.SetColor("_OutlineColor", cerealTint.Darken(RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION));
		}
	}

	protected override void RotateBy(float angle)
	{
		if(!IsCerealAdded())
		{
			base.RotateBy(angle);
		}
		else
		{
			if(null != m_MixVortex)
			{
				m_MixVortex.renderer.enabled = true;
				// Flips the vortex's x scale to -1 for negative angles, then adds the angle scaled
				// by m_RotationScale to its z rotation.
				m_MixVortex.transform.localScale = new Vector3((angle >= 0f) ? 1f : -1f, 1f, 1f);
				m_MixVortex.transform.localEulerAngles += new Vector3(0f, 0f, angle*m_MixVortex.m_RotationScale);
			}
		}
	}

	protected override void EnableLiquidVortex()
	{
		if(!IsCerealAdded())
		{
			base.EnableLiquidVortex();
		}
	}

	private bool IsCerealAdded()
	{
		return m_PowderVolume.Ratio > 0f;
	}
}
