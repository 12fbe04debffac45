using UnityEngine;

public class MixingStepListener : RecipeStepListener 
{
	public AudioClip m_LoopSFXStart;
	public AudioClip m_LoopSFXLoop;
	public AudioClip m_LoopSFXEnd;

	private float m_TimeRemainingForStirringVOPrompt = 0f;

	private bool m_IsFirstPrompt = true;

	public override void OnRecipeStepEvent<T> (RecipeStepView<T> stepView, T recipeStep, string eventName, object parameter = null)
	{
		base.OnRecipeStepEvent(stepView, recipeStep, eventName, parameter);

		if (null != stepView)
		{
			if("MIXING_EVENT" == eventName)
			{
				if(null != parameter && parameter is MixingToolController.eMixingEvent)
				{
					if((MixingToolController.eMixingEvent)parameter == MixingToolController.eMixingEvent.MixingBegan)
					{
						// The 2-second countdown is armed only on the first start. A later
						// MixingBegan neither restarts it nor revives it once prompting is over.
						if(0f == m_TimeRemainingForStirringVOPrompt && m_IsFirstPrompt)//is first prompt				
						{
							m_TimeRemainingForStirringVOPrompt = 2.0f;
						}

						// Start and stop both depend on the loop clip, so the loop is never
						// stopped without having been started.
						if(null != m_LoopSFXLoop)
						{
							AudioManager.Instance.PlayLoopingSFX("Mixing", m_LoopSFXStart, m_LoopSFXLoop, m_LoopSFXEnd);
						}
					}
					else if((MixingToolController.eMixingEvent)parameter == MixingToolController.eMixingEvent.Mixing)
					{
						// The countdown only advances on Mixing events, so only time spent
						// stirring counts toward a prompt.
						if(m_TimeRemainingForStirringVOPrompt > 0f)
						{
							m_TimeRemainingForStirringVOPrompt -= Time.deltaTime;
							if(m_TimeRemainingForStirringVOPrompt <= 0)
							{
								// After 2 s of stirring the first prompt plays and arms 3 s more.
								// The second prompt plays only if MixingRatio is at most 0.75, and
								// the timer then stays at 0.
								if(m_IsFirstPrompt == true) //is first prompt
								{
									stepView.PlayCustomVO("PROMPT_FIRST_2");
									m_TimeRemainingForStirringVOPrompt = 3f;
									m_IsFirstPrompt = false;
								}
								else //is last prompt
								{
									MixingStepView mixingStepView = GetComponent<MixingStepView>();

									if(null != mixingStepView && null != mixingStepView.MixingToolController)
									{
										if(mixingStepView.MixingToolController.MixingRatio <= 0.75f)
										{
											stepView.PlayCustomVO("PROMPT_FOLLOWING_3");
										}
									}
									m_TimeRemainingForStirringVOPrompt = 0f;
								}
							}
						}
					}
					else if((MixingToolController.eMixingEvent)parameter == MixingToolController.eMixingEvent.MixingEnd)
					{
						if(null != m_LoopSFXLoop)
						{
							AudioManager.Instance.StopLoopingSFX("Mixing");
						}
					}
				}
			}
		}
	}
}
