/*
 * Tells the fruit pop mold which ingredient is being poured, once per object. The pour then
 * continues through the base tilting logic on every call.
 */
using UnityEngine;

public class JuiceIngredientObject : TiltableIngredientObject
{
	protected bool m_IngredientAddingStarted;

	protected override void AddIngredientToContainer(bool isTransfer = false)
	{
		// The flag keeps OnAddIngredient to the first call, although base.AddIngredientToContainer
		// runs on every call.
		if (!m_IngredientAddingStarted)
		{
			m_IngredientAddingStarted = true;
			(m_Bowl as FruitPopMold).OnAddIngredient(m_RecipeIngredient.IngredientType);
		}
		base.AddIngredientToContainer(isTransfer);
	}
}
