/*
 * Ends the smoothie ingredient step when the blender has no room for another layer. Otherwise it
 * shows the ingredient tray again so another ingredient can be picked.
 */
using UnityEngine;

public class SmoothieDynamicIngredientsStepView : AddDynamicIngredientsStepView<SmoothieDynamicIngredientsRecipeStep>, ITrayListener
{
	protected const float DEFAULT_LAYER_HEIGHT = 50f;

	// RecipeStepView
	protected override void OnIngredientHidden()
	{
		UnloadSelectedItem();

		BlenderLayerController bowlLayers = (m_Bowl.BowlContentController as BlenderContentController).m_BlenderLayerController;
		// The check is made against a layer height of 50. The step finishes as soon as one more
		// layer of that height would go past the blender's limit, not when the blender is full.
		if (bowlLayers.IsExceedingOnAdd(DEFAULT_LAYER_HEIGHT))
		{
			OnStepFinish();
		}
		else
		{
			ShowTray();
		}
	}
}
