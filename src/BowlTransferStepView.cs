using UnityEngine;

public class BowlTransferStepView : BowlTransferStepView<BowlTransferRecipeStep>
{
}

/// <summary>
/// Generic so subclasses can use a derived step type while keeping the transfer flow.
/// </summary>
public class BowlTransferStepView<T> : RecipeStepView<T>
	where T : BowlTransferRecipeStep
{
	protected const string PROMPT_CUSTOM_VO = "PROMPT";

	#region Attributes

	public UIButton m_TransferButton;
	public BowlTransferSceneSetup[] m_SceneSetups;

	protected BowlTransferController m_BowlTo;
	protected BowlTransferController m_BowlFrom;
	protected float m_BowlTo_FullRatioBeforeFill;
	protected float m_BowlTo_FullRatioAfterFill;
	protected bool m_IsGoToPreviousStep;

	#endregion

	#region Getters / Setters

	/// <summary>
	/// SceneSetupIndex must be within m_SceneSetups, or this indexer throws.
	/// </summary>
	protected BowlTransferSceneSetup SceneSetup	{ get { return (m_RecipeStep != null) ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null; } }

	#endregion

	protected override void Awake()
	{
		base.Awake();
	
		// Hidden until OnStepStarted so the player can't pour before the bowls are ready.
		m_TransferButton.SetActive(false);
	}
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();

		m_TransferButton = null;
		m_BowlTo = null;

		// Only the source bowl was registered as an observer, so only it is unregistered.
		if(m_BowlFrom != null){
			m_BowlFrom.UnregisterObserver(this);
			m_BowlFrom = null;
		}
	}

	public override void LoadStep()
	{
		base.LoadStep();

		if(m_RecipeStep != null){
			RetrieveBowl(m_RecipeStep.BowlFrom);
			RetrieveBowl(m_RecipeStep.BowlTo);

			// Progress and completion come only from the source bowl, which also relays the
			// completion.
			m_BowlFrom.RegisterObserver(this);

			// Register all bowls for placement after the recipe step is loaded.
			RegisterRecipeItem(
				m_BowlFrom.GetComponent<Bowl>(),
				SceneSetup.m_BowlFromAnchor.position + m_BowlFrom.m_BowlTransferOffset, 
				SceneSetup.m_BowlFromAnchor.localScale,
				false,
				true
			);
			RegisterRecipeItem(
				m_BowlTo.GetComponent<Bowl>(), 
				SceneSetup.m_BowlToAnchor.position + m_BowlTo.m_BowlTransferOffset,
				SceneSetup.m_BowlToAnchor.localScale,
				true,
				true
			);

			// Optionnal: Setup the default full ratio for the bowls contained in the step, so they start with some content                   
			if(m_BowlFrom.m_MixtureController != null && m_RecipeStep.BowlFrom_BeforeFill != -1.0f){
				m_BowlFrom.m_MixtureController.m_FullRatio = m_RecipeStep.BowlFrom_BeforeFill;
			}

			if(m_BowlTo.m_MixtureController != null){
				if(m_RecipeStep.BowlTo_BeforeFill != -1.0f){
					m_BowlTo_FullRatioBeforeFill = m_RecipeStep.BowlTo_BeforeFill;
					m_BowlTo.m_MixtureController.m_FullRatio = m_RecipeStep.BowlTo_BeforeFill;
				}
				else{
					// With no data, the target's current level becomes the start of the fill
					// interpolation.
					m_BowlTo_FullRatioBeforeFill = m_BowlTo.m_MixtureController.m_FullRatio;
				}

				if(m_RecipeStep.BowlTo_AfterFill != -1.0f){
					m_BowlTo_FullRatioAfterFill = m_RecipeStep.BowlTo_AfterFill;
				}
				else{
					// With no after-fill value, the start and end levels are equal, so the target
					// level doesn't change while pouring.
					m_BowlTo_FullRatioAfterFill = m_BowlTo.m_MixtureController.m_FullRatio;
				}
			}
		}
	}

	public override void OnNotify (ISubject subject, object args) 
	{
		base.OnNotify(subject, args);

		if( m_TransferButton.IsDown(subject, args) )
		{
			// Hidden at once so a second press can't restart the sequence.
			m_TransferButton.gameObject.SetActive(false);
			// Note: We're not watching for the transfer completion here because the BowlTransferController
			// will just relay the info to us, so we can keep only one observation ourselves.
			m_BowlFrom.StartTransferSequence();
		}
		// To support BowlTransferController_SendEvent_ToCookingBowl
		// as well as BowlTransferController.
		else if(subject is BowlTransferController)
		{
			BowlTransferController bowlTransfer = (BowlTransferController)subject;

			if(bowlTransfer.IsTransferCompleted)
			{
				OnTransferOver();

				// Add user added ingredients after transfer
				if(m_BowlTo.m_MixtureController != null){
					// Snaps to the final level, whatever the last progress update left.
					m_BowlTo.m_MixtureController.m_FullRatio = m_BowlTo_FullRatioAfterFill;
				}
			}
			else{
				// Update the BowlTo content because there's new content in it at every BowlTransfer Update
				UpdateBowlTo_FullRatio();
			}
		}
	}

	/// <summary>
	/// Bowls are looked up again because a reset without repositioning may have lost the
	/// references.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();

		// If we need to reset without repositionning our pieces (ex: Rebake), we might have
		// lost our reference to m_BowlFrom and m_BowlTo.
		if( m_BowlFrom == null ){
			RetrieveBowl( m_RecipeStep.BowlFrom );
		}
		if( m_BowlTo == null ){
			RetrieveBowl( m_RecipeStep.BowlTo );
		}


		// Reset bowls
		m_BowlTo.ResetBowl(
			SceneSetup.m_BowlToAnchor,
			m_RecipeStep.AddedIngredientsToBowl,
			m_RecipeStep.AddedFoodColoringToBowl
		);
		// The source bowl gets the removed ingredients and no food coloring; the target gets both
		// added sets.
		m_BowlFrom.ResetBowl(
			SceneSetup.m_BowlFromAnchor,
			m_RecipeStep.RemovedIngredientsFromBowl,
			null
		);
	}

	/// <summary>
	/// Transfer links are rebuilt each start; the target has no onward bowl.
	/// </summary>
	protected override void OnStepStarted()
	{
		base.OnStepStarted();

		// Re-initialize bowl transfer, to make sure the whole bowlTransfer system is using
		// correct and up-to-date data.
		m_BowlFrom.InitBowlTransfer(SceneSetup.m_BowlFromAnchor, m_BowlTo.GetComponent<Bowl>());
		m_BowlTo.InitBowlTransfer(SceneSetup.m_BowlToAnchor, null);

		// The player can now transfer the content of the bowl
		m_BowlFrom.EnableBowlTransfer(true);
		m_TransferButton.SetActive(true);
	}

	protected override void StartClosingSequence()
	{
		// If already closed, don't trigger closing sequence again
        if(State == eStateId.CLOSED)
			return;
			
		// The button is hidden before the base closing runs, and transfer is disabled after it.
		m_TransferButton.SetActive(false);
			
		base.StartClosingSequence();
		m_BowlFrom.EnableBowlTransfer(false);
	}

	protected virtual void CopyBowlContent()
	{
		m_BowlTo.GetComponent<Bowl>().CopyContentFrom(m_BowlFrom.GetComponent<Bowl>());
	}

	protected virtual void OnTransferOver()
	{
		// When going back a step, finishing the transfer must not advance the recipe.
		if( m_StepState != eStepState.GOING_TO_PREVIOUS ){
			OnStepFinish();
		}
	}

	/// <summary>
	/// Sets whichever field matches the type; an unknown type leaves the field unchanged.
	/// </summary>
	protected virtual void RetrieveBowl(string bowlType)
	{
		if( RecipeManager.Instance.BowlsInRecipe.ContainsKey(bowlType) ){
			Bowl bowl = RecipeManager.Instance.BowlsInRecipe[bowlType] as Bowl;	
			if( bowlType == m_RecipeStep.BowlFrom ){
				m_BowlFrom = bowl.GetComponent<BowlTransferController>();
				// The percentage is pushed on every lookup, so a reset lookup keeps it in sync
				// with the step.
				m_BowlFrom.TransferPercentage = m_RecipeStep.TransferPercentage;
			}
			else if( bowlType == m_RecipeStep.BowlTo ){
				m_BowlTo = bowl.GetComponent<BowlTransferController>();
			}
		}
	}

	protected virtual void UpdateBowlTo_FullRatio()
	{
		if(m_BowlTo.m_MixtureController != null){
			// Update the BowlTo_FullRatio accoridng to the progression of the transfer
			float progressRatio = m_BowlFrom.m_MixtureController.CurrentMixtureRatio;
			// The source ratio falls from 1 toward 0, so the target moves from before to after.
			// Example: before 0.2, after 0.6, source ratio 0.25 gives 0.2 + 0.4 × 0.75 = 0.5.
			m_BowlTo.m_MixtureController.m_FullRatio = m_BowlTo_FullRatioBeforeFill + ((m_BowlTo_FullRatioAfterFill - m_BowlTo_FullRatioBeforeFill) * (1f - progressRatio));
		}
	}
}
