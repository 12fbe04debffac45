/*
 * Shows a fruit pop built from a FruitPopMold. Init sets the stick sprites, then the fruit layer
 * sprites, then the liquid colours. SetLiquidLayers stores the mold's liquid colours in
 * m_DessertColors, and DessertColors reports them with the dip colour appended. The chocolate dip
 * layer is shown in a chosen colour or reset to white and hidden. IsDipped reads the dip state
 * from whether that layer is active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FruitPop : Dessert, IDippable
{
	public List<BudgeSprite> m_FruitLayers;
	public List<BudgeSprite> m_LiquidFrontLayers;
	public List<BudgeSprite> m_LiquidBackLayers;

	public BudgeSprite m_StickUp;
	public BudgeSprite m_StickDown;
	public BudgeSprite m_ChocolateDip;

	/// <summary>
	/// All three placeholders take the same fruit layer name. For a layer named X, the path ends in
	/// ".../X/FruitPopLayer_X/FruitPopLayer_XData".
	/// </summary>
	protected string SPRITE_PATH = "SpriteCollections/Ingredients/FruitPopLayers/{0}/FruitPopLayer_{1}/FruitPopLayer_{2}Data";

	public override List<Color> DessertColors
	{
		get
		{
			// With two liquid colours this returns three: both liquid colours, then the dip's base
			// colour, or white if there is no readable dip.
			if (m_DessertColors != null)
			{
				var liquidColors = new List<Color>().Concat(m_DessertColors);

				List<Color> dipColor = new List<Color>();
				dipColor.Add(GetChocolateColor());

				return liquidColors.Concat(dipColor).ToList();
			}
			else
			{
				// Before SetLiquidLayers has stored colours, or if the mold had none, the dessert
				// reports a single white colour.
				List<Color> colors = new List<Color>();
				colors.Add(Color.white);
				return colors;
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		m_StickUp = null;
		m_StickDown = null;
		m_ChocolateDip = null;
		if (m_FruitLayers != null)
		{
			m_FruitLayers.Clear();
			m_FruitLayers = null;
		}

		if (m_LiquidFrontLayers != null)
		{
			m_LiquidFrontLayers.Clear();
			m_LiquidFrontLayers = null;
		}

		if (m_LiquidBackLayers != null)
		{
			m_LiquidBackLayers.Clear();
			m_LiquidBackLayers = null;
		}
	}

	public virtual void Init(FruitPopMold mold)
	{
		SetStick(mold);
		SetFruitLayers(mold);
		SetLiquidLayers(mold);

	}

	public virtual void RevealDippingLayer(Color color)
	{
		if (m_ChocolateDip != null)
		{
			m_ChocolateDip.gameObject.SetActive(true);
			Renderer[] dippingItems = m_ChocolateDip.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in dippingItems)
			{
				r.material.SetColor("_BaseColor", color);
				// Each dip renderer gets the chosen colour as its base, a 0.2 lighter shade as its
				// highlight and a 0.2 darker shade as its outline.
				r.material.SetColor("_HighlightColor", color.Lighten(0.2f));
				r.material.SetColor("_OutlineColor", color.Darken(0.2f));
			}
		}
	}

	public virtual void HideDippingLayer()
	{
		// Resets every dip colour to white before hiding the layer. A later GetChocolateColor then
		// reads white, not the old dip colour.
		if (m_ChocolateDip != null)
		{
			Renderer[] dippingItems = m_ChocolateDip.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in dippingItems)
			{
				r.material.SetColor("_BaseColor", Color.white);
				r.material.SetColor("_HighlightColor", Color.white);
				r.material.SetColor("_OutlineColor", Color.white);
			}
			m_ChocolateDip.gameObject.SetActive(false);
		}
	}

	public virtual bool IsDipped()
	{
		return m_ChocolateDip.gameObject.activeInHierarchy; 
	}

	public override void Copy()
	{
		if (!string.IsNullOrEmpty(m_CopyFromID))
		{
			// Copies are taken from the recipe's bowls, not its desserts. Only a FruitPopMold
			// source is applied; any other item leaves this pop unchanged.
			RecipeItem recipeItem = RecipeManager.Instance.BowlsInRecipe[m_CopyFromID];
			if (recipeItem != null && recipeItem is FruitPopMold)
				Init(recipeItem as FruitPopMold);
		}
	}

	protected virtual void SetStick(FruitPopMold mold)
	{
		List<BudgeSprite> sticks = mold.GetStick();
		foreach (BudgeSprite stick in sticks)
		{
			string spriteName = stick.AtlasData.SpriteDataList[stick.SpriteId].name;
			// A stick whose sprite name contains the letter "a" fills the upper stick slot, and
			// any other fills the lower one. Each slot's renderer is turned on when it is filled.
			if (spriteName.Contains("a"))
			{
				m_StickUp.SwitchCollectionAndSprite(stick.AtlasData, spriteName);
				m_StickUp.renderer.enabled = true;
			}
			else
			{
				m_StickDown.SwitchCollectionAndSprite(stick.AtlasData, spriteName);
				m_StickDown.renderer.enabled = true;
			}
		}
	}

	protected virtual void SetFruitLayers(FruitPopMold mold)
	{
		List<string> fruitLayers = mold.FruitLayers;

		// Fruit layers are applied only when the mold lists exactly as many names as there are
		// layer sprites; otherwise every layer keeps its current sprite.
		if (fruitLayers != null && fruitLayers.Count == m_FruitLayers.Count)
		{
			for (int i = 0; i < m_FruitLayers.Count; i++)
			{
				BudgeSpriteAtlasData data = Resources.Load(string.Format(SPRITE_PATH, fruitLayers[i], fruitLayers[i], fruitLayers[i]), typeof(BudgeSpriteAtlasData)) as BudgeSpriteAtlasData;
				if (data != null)
					m_FruitLayers[i].SwitchCollectionAndSprite(data, data.SpriteDataList[data.SpriteDataList.Count - 1].name);
			}
		}
	}

	protected virtual void SetLiquidLayers(FruitPopMold mold)
	{
		List<Color> liquidColors = mold.GetLiquidColors();
		// Stored before the null check, so a mold with no colours sets m_DessertColors to null and
		// DessertColors falls back to white.
		m_DessertColors = liquidColors;

		if (liquidColors != null)
		{
			// Colours apply pairwise up to the shorter of the colour list and the front layer
			// list. Front and back layers at the same index get the same colour, with a 0.1
			// lighter highlight and a 0.1 darker outline.
			for (int i = 0; i < liquidColors.Count && i < m_LiquidFrontLayers.Count; i++)
			{
				m_LiquidFrontLayers[i].renderer.material.SetColor("_BaseColor", liquidColors[i]);
				m_LiquidFrontLayers[i].renderer.material.SetColor("_HighlightColor", liquidColors[i].Lighten(0.1f));
				m_LiquidFrontLayers[i].renderer.material.SetColor("_OutlineColor", liquidColors[i].Darken(0.1f));

				m_LiquidBackLayers[i].renderer.material.SetColor("_BaseColor", liquidColors[i]);
				m_LiquidBackLayers[i].renderer.material.SetColor("_HighlightColor", liquidColors[i].Lighten(0.1f));
				m_LiquidBackLayers[i].renderer.material.SetColor("_OutlineColor", liquidColors[i].Darken(0.1f));
			}
		}
	}

	protected virtual Color GetChocolateColor()
	{
		// Returns white when there is no dip or its material lacks a _BaseColor property.
		if (m_ChocolateDip != null && m_ChocolateDip.renderer.material.HasProperty("_BaseColor"))
		{
			return m_ChocolateDip.renderer.material.GetColor("_BaseColor");
		}
		else
		{
			return Color.white;
		}
	}
}
