using UnityEngine;

public class SmoothieTransferStepView : BowlTransferStepView<SmoothieTransferRecipeStep>
{
	protected const string CLIP_SHADER  = "Landano Studios/Liquid Clip Height";
	protected const string MASK_SHADER = "Landano Studios/Blender Mask";
	
	protected Texture2D m_Texture;
	protected float m_LiquidHeight;
	
	protected WorldSpaceMask[] m_WorldMasks;
	
	public SmoothieTransferStepView ()
	{
		//do nothing
	}
	
	protected override void OnItemDisplayStarted ()
	{
		base.OnItemDisplayStarted ();
		// Masks must be read before the clip shader is applied. The liquid height is taken from
		// the material's current _PositionMax.
		RetrieveMasks();
		SetClipShader();
	}
	
	protected override void OnPreviousStep ()
	{
		base.OnPreviousStep ();
		SetWorldSpaceShader();
	}
	
	protected virtual void SetWorldSpaceShader()
	{
		//Get world mask and update the material to show the clip mask and set its limit so that the player can still see the fruit pieces.
		foreach(WorldSpaceMask mask in m_WorldMasks)
		{
			mask.enabled = true;
			// Shader.Find runs on every call for every mask.
			mask.renderer.material.shader = Shader.Find(MASK_SHADER);
			mask.renderer.material.SetTexture("_MaskTex", m_Texture);
			mask.renderer.material.SetFloat("_PositionMax", m_LiquidHeight);
		}
	}
	
	protected virtual void SetClipShader()
	{
		//Get world mask and update the material to show the clip mask and set its limit so that the player can still seee the fruit pieces to be clip behind the 
		// bowl border.
		foreach(WorldSpaceMask mask in m_WorldMasks)
		{
			mask.renderer.material.shader = Shader.Find(CLIP_SHADER);
			mask.renderer.material.SetFloat("_PositionMax", m_LiquidHeight);
			// Under the clip shader the mask component stays disabled. Going back a step
			// re-enables it with the mask shader.
			mask.enabled = false;
		}
	}
	
	protected virtual void RetrieveMasks()
	{
		//Grab on the mask textures and the clip shader to be used on the from objects
		m_WorldMasks = m_BowlFrom.GetComponentsInChildren<WorldSpaceMask>();
		// With no masks, the texture and height keep their previous values.
		if(m_WorldMasks != null && m_WorldMasks.Length > 0)
		{
			m_Texture = m_WorldMasks[0].m_MaskTexture;
			m_LiquidHeight = m_WorldMasks[0].renderer.material.GetFloat("_PositionMax");
		}
	}
}
