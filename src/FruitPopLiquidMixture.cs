/*
 * Liquid mixture that hides both the front and back liquid renderers when the mix ratio is zero or
 * below. Otherwise it shows them and clips both through the shader's _PositionMax at 10 units
 * below the liquid-top object. It tints the top, back and back-top materials from one averaged
 * color and also applies that color to the transfer particles.
 */
using UnityEngine;

public class FruitPopLiquidMixture : DynamicLiquidMixture
{
	protected override void UpdateLiquid()
	{
		if (m_CurrentMixRatio <= 0f)
		{
			m_LiquidAsset.renderer.enabled = false;
			m_BackLiquidAsset.renderer.enabled = false;
			return;
		}
		m_LiquidAsset.renderer.enabled = true;
		m_BackLiquidAsset.renderer.enabled = true;
		// Example: with the top object at y = 25, both materials get _PositionMax 15.
		m_LiquidAsset.renderer.material.SetFloat("_PositionMax", m_LiquidTopObject.transform.position.y - 10f);
		m_BackLiquidAsset.renderer.material.SetFloat("_PositionMax", m_LiquidTopObject.transform.position.y - 10f);
	}

	protected override void UpdateLiquidColors(Color averageColor)
	{
		m_LiquidTopAsset.renderer.material.SetColor("_BaseColor", averageColor);
		// Each of the three materials gets the same scheme: a highlight lightened by 0.2 and an
		// outline darkened by 0.2.
		m_LiquidTopAsset.renderer.material.SetColor("_HighlightColor", averageColor.Lighten(0.2f));
		m_LiquidTopAsset.renderer.material.SetColor("_OutlineColor", averageColor.Darken(0.2f));
		// The back liquid's lower clip is set to -1000, which lies far below the liquid.
		m_BackLiquidAsset.renderer.material.SetFloat("_PositionMin", -1000f);
		m_BackLiquidAsset.renderer.material.SetColor("_BaseColor", averageColor);
		m_BackLiquidAsset.renderer.material.SetColor("_HighlightColor", averageColor.Lighten(0.2f));
		m_BackLiquidAsset.renderer.material.SetColor("_OutlineColor", averageColor.Darken(0.2f));
		m_BackLiquidTopAsset.renderer.material.SetColor("_BaseColor", averageColor);
		m_BackLiquidTopAsset.renderer.material.SetColor("_HighlightColor", averageColor.Lighten(0.2f));
		m_BackLiquidTopAsset.renderer.material.SetColor("_OutlineColor", averageColor.Darken(0.2f));
		if (m_TransferParticleSystem)
		{
			m_TransferParticleSystem.startColor = averageColor;
		}
	}
}
