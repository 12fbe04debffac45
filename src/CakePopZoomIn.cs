/*
 * Shows a zoomed-in cake pop that copies the look of an existing cake pop in the recipe. It takes
 * the chocolate dip colours and the stick sprite from the source found by m_CopyFromID.
 */
using UnityEngine;

public class CakePopZoomIn : Dessert
{

	public BudgeSprite m_ChocolateLayer;
	public BudgeSprite m_Stick;
	public Renderer m_SprinkleRenderer;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_ChocolateLayer = null;
		m_Stick = null;
		m_SprinkleRenderer = null;
	}

	public override void Copy()
	{
		if (!string.IsNullOrEmpty(m_CopyFromID))
		{
			// Looks up the source dessert by ID. If it is not a CakePop, the cast gives null and
			// CopyContentFromCakePop does nothing.
			CakePop cakePop = RecipeManager.Instance.DessertsInRecipe[m_CopyFromID] as CakePop;
			CopyContentFromCakePop(cakePop);
		}
	}

	protected virtual void CopyContentFromCakePop(CakePop cakePop)
	{
		if (cakePop != null)
		{
			Material cakePopDipMaterial = cakePop.m_ChocolateDip.renderer.material;
			
			// Copies all three shader colours, base, highlight and outline, so the zoomed layer
			// matches the source dip exactly.
			m_ChocolateLayer.renderer.material.SetColor("_BaseColor", cakePopDipMaterial.GetColor("_BaseColor"));
			m_ChocolateLayer.renderer.material.SetColor("_HighlightColor", cakePopDipMaterial.GetColor("_HighlightColor"));
			m_ChocolateLayer.renderer.material.SetColor("_OutlineColor", cakePopDipMaterial.GetColor("_OutlineColor"));

			SetStick(cakePop);
		}
	}

	protected virtual void SetStick(CakePop cakePop)
	{ 
		BudgeSprite stick = cakePop.GetStick();
		// If the source has no stick, the current stick sprite is left as it is.
		if (stick != null)
		{
			m_Stick.SwitchCollectionAndSprite(stick.AtlasData, stick.SpriteId);
		}
	}
}
