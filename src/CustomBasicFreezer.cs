/*
 * Ties this freezer's voice-over reaction to the end of queued voice-overs. Update adds
 * OnVoReactionCompleted to the VO event while the state is SUCCESS, and the handler and OnDestroy
 * remove it.
 */
using UnityEngine;

public class CustomBasicFreezer : Freezer
{
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Skips removal when the VO singleton is already gone at teardown.
		if (!VOController.IsInstanceNull)
			VOController.Instance.m_OnQueuedVOsEnded -= OnVoReactionCompleted;
	}
	
	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
		
		switch (m_State)
		{
			case FreezerState.SUCCESS :
				VOController.Instance.m_OnQueuedVOsEnded += OnVoReactionCompleted;
				break;
		}
	}
	
	protected override void OnVoReactionCompleted()
	{
		VOController.Instance.m_OnQueuedVOsEnded -= OnVoReactionCompleted;
		
		base.OnVoReactionCompleted();
	}
}
