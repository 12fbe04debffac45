/*
 * Sets base, 0.2-lightened highlight and 0.2-darkened outline colors, only on materials that have
 * _BaseColor.
 */
using UnityEngine;

public class GlassMixture : DynamicLiquidMixture
{
	protected override void SetColor(Renderer spriteRenderer, Color color)
	{
		if (spriteRenderer && spriteRenderer.material && spriteRenderer.material.HasProperty("_BaseColor"))
		{
			spriteRenderer.material.SetColor("_BaseColor", color);
			spriteRenderer.material.SetColor("_HighlightColor", color.Lighten(0.2f));
			spriteRenderer.material.SetColor("_OutlineColor", color.Darken(0.2f));
		}
	}
}
