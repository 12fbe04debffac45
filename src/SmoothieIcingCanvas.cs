/*
 * On start, gives the overlay material's _MaskTex the icing renderer's main texture, when the
 * overlay and its material exist.
 */
using UnityEngine;

public class SmoothieIcingCanvas : IcingCanvas
{
	public Renderer m_IcingOverlay;
	
	protected override void Start()
	{
		base.Start();
		
		if (m_IcingOverlay != null && m_IcingOverlay.material != null)
		{
		    m_IcingOverlay.material.SetTexture("_MaskTex", m_Renderer.material.GetTexture("_MainTex"));
		}
	}
}
