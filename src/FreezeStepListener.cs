/*
 * Adds freezer feedback to recipe step events. After base handling, FREEZER_FAIL plays the view's
 * custom VO of that name and FREEZER_SUCCESS plays m_SuccessClip; without a step view, neither
 * happens.
 */
using UnityEngine;

public class FreezeStepListener : RecipeStepListener
{
	public AudioClip m_SuccessClip;

	public override void OnRecipeStepEvent<T>(RecipeStepView<T> stepView, T recipeStep, string eventName, object parameter = null)
	{
		base.OnRecipeStepEvent(stepView, recipeStep, eventName, parameter);
		
		if (stepView != null)
		{
			switch (eventName)
			{
				case "FREEZER_FAIL" :
					stepView.PlayCustomVO("FREEZER_FAIL");
					break;
					
				case "FREEZER_SUCCESS" :
					AudioManager.Instance.PlaySFX(m_SuccessClip);
					break;
			}
		}
	}
}
