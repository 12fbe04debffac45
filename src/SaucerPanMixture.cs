/*
 * Extends the scalable mixture with a list of melting special ingredients. Ingredients are
 * registered explicitly and dropped when they are removed from the mixture. They are told to play
 * their melting animation while they have not melted, are active in the hierarchy and are not
 * fully mixed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaucerPanMixture : ScalableMixture
{
	public const float MELTING_INGREDIENT_ANIMATION_SPEED = 1.0f;
	public const float RATIO_NEEDED_TO_PLAY_MELTING_ANIMATION = 0.2f;
	public float m_MeltingIngredientAnimationSpeed = MELTING_INGREDIENT_ANIMATION_SPEED;

	protected List<MeltingSpecialIngredient> m_MeltingSpecialIngredients = new List<MeltingSpecialIngredient>();

	public override void Reset()
	{
		base.Reset();
		VortexOpacity = 0f;
		m_LiquidVolume.Ratio = 0f;
	}
	
	public void AddMeltingIngredient(SpecialIngredient specialIngredient)
	{
		if(specialIngredient is MeltingSpecialIngredient)
		{
			// Contains keeps each ingredient in the list only once, and non-melting ingredients
			// are ignored.
			if(!m_MeltingSpecialIngredients.Contains(specialIngredient as MeltingSpecialIngredient))
			{
				m_MeltingSpecialIngredients.Add(specialIngredient as MeltingSpecialIngredient);
			}
		}
	}
	
	public override void OnSpecialIngredientRemoved(SpecialIngredient specialIngredient)
	{
		base.OnSpecialIngredientRemoved(specialIngredient);
		
		for(int i = m_MeltingSpecialIngredients.Count - 1; i >= 0; i--)
		{
			if(m_MeltingSpecialIngredients[i] == specialIngredient)
			{
				m_MeltingSpecialIngredients.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Empty override, so calls to set the liquid volume ratio do nothing in this type and its
	/// subclasses unless they override it again.
	/// </summary>
	protected override void SetLiquidVolumeRatio(float ratio)
	{
	}

	protected virtual void PlayMeltingObjectsAnimation(float deltaAngle)
	{
		foreach(MeltingSpecialIngredient meltingSpecialIngredient in m_MeltingSpecialIngredients)
		{
			if(!meltingSpecialIngredient.HasMelt && meltingSpecialIngredient.gameObject.activeInHierarchy && meltingSpecialIngredient.MixedRatio < 1.0f)
			{
				meltingSpecialIngredient.PlayMeltingAnimation();
			}
		}
	}
}
