/*
 * Drives a mixing step. LoadStep activates the scene setup chosen by the step, finds the bowl, and
 * observes its MixingToolController. InitAppliance places the mixing tool at the start anchor and
 * observes it. When the tool reports DISPLAYED, the controller moves the tool to the bowl.
 * Controller events are forwarded as MIXING_EVENT. Closing first asks the controller to remove the
 * tool, and the base closing sequence runs only once MixingToolRemoved arrives.
 */
using UnityEngine;
using System.Security;

/// <summary>
/// Non-generic form, needed because Unity cannot attach an open generic component.
/// </summary>
public class MixingStepView : MixingStepView<MixingRecipeStep>
{
}

public class MixingStepView<T> : RecipeStepView<T> where T:MixingRecipeStep
{
    public const string EVENT_MIXING_EVENT                      = "MIXING_EVENT";

    public MixingSceneSetup[]   m_SceneSetups;

    protected Bowl              m_Bowl;
    protected MixingTool        m_MixingTool;
    protected MixingToolController m_MixingToolController;

    /// <summary>
    /// Set on the first MixingFinished so later events don't show the checkmark again; nothing here
    /// clears it.
    /// </summary>
    protected bool m_HasShownCheckmark = false;

    public MixingToolController MixingToolController { get { return m_MixingToolController; } }

    /// <summary>
    /// Null without a step; otherwise the step's index must be within m_SceneSetups, or the lookup
    /// throws.
    /// </summary>
    protected MixingSceneSetup SceneSetup { get { return m_RecipeStep == null ? null : m_SceneSetups[m_RecipeStep.SceneSetupIndex]; } }

#region View/Controller Implementation

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unregisters from both subjects so they stop notifying a destroyed view.
        if(m_MixingToolController != null)
        {
            m_MixingToolController.UnregisterObserver(this);
            m_MixingToolController = null;
        }

        m_SceneSetups = null;

        if(m_MixingTool != null)
        {
            m_MixingTool.UnregisterObserver(this);
        }
        m_MixingTool = null;
    }

    public override void LoadStep()
    {
        base.LoadStep();

        if(m_RecipeStep != null)
        {
            for(int i = 0; i < m_SceneSetups.Length; i++)
            {
                // Only the matching setup stays active; with index 1 and three setups, setups 0
                // and 2 are turned off.
                m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex );
            }

            // The bowl comes from RecipeManager's current step, not from m_RecipeStep; the as-cast
            // yields null for a non-Bowl entry, and then no controller is observed.
            m_Bowl = RecipeManager.Instance.BowlsInRecipe[ RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl() ] as Bowl;
            if(m_Bowl != null)
            {
                m_MixingToolController = m_Bowl.GetComponent<MixingToolController>();
                if(m_MixingToolController != null)
                {
                    m_MixingToolController.RegisterObserver(this);
                }
            }
        }
    }
    
    public override void OnNotify ( ISubject subject, object args )
    {
        base.OnNotify( subject, args );

        if( subject is MixingToolController)
        {
            if( args is MixingToolController.eMixingEvent )
            {
                // Every controller event is forwarded before the switch acts on the few it
                // handles.
                SendEvent( EVENT_MIXING_EVENT, args );

                switch((MixingToolController.eMixingEvent)args)
                {
                case MixingToolController.eMixingEvent.MixingFinished:
                    if(!m_HasShownCheckmark)
                    {
                        BakingCommonFunctions.Instance.ShowCheckmark();

                        m_HasShownCheckmark = true;
                    }
                    break;

                case MixingToolController.eMixingEvent.MixingToolRemoved:
                    OnToolRemoved();
                    break;

                case MixingToolController.eMixingEvent.MixingToolReadyToExit:
                {
                    OnNextStep();
                }
                break;
                }
            }
        }
        else if( subject is MixingTool )
        {
            if( args is RecipeItem.eItemState )
            {
                if( (RecipeItem.eItemState)args == RecipeItem.eItemState.DISPLAYED )
                {
                    // Mixing starts only once the tool has finished displaying, after
                    // InitAppliance handed it to the item positioner.
                    InitMixing( m_MixingTool );
                }
            }
        }
    }

    protected override void OnPreviousStep()
    {
        base.OnPreviousStep();

        // Stepping back clears the bowl's mixture state.
        ResetMixing();
    }

#endregion

    protected override void InitAppliance( ApplianceTool applianceTool )
    {
        if( applianceTool != null )
        {
            // A direct cast, so an appliance that is not a MixingTool throws here.
            m_MixingTool = (MixingTool)applianceTool;
            m_MixingTool.transform.parent = this.transform;
            
            RegisterRecipeItem( m_MixingTool, SceneSetup.m_MixToolStartAnchor.position, SceneSetup.m_MixToolStartAnchor.localScale, false, true );
            m_MixingTool.RegisterObserver(this);

            // The tool is hidden and then handed to the positioner; its later DISPLAYED
            // notification starts mixing.
            m_MixingTool.gameObject.SetActive(false);
            m_ItemPositionner.DisplaySingleItem( m_MixingTool );
        }

        base.InitAppliance(applianceTool);
    }

    protected override void StartOpeningSequence()
    {
        // The bowl is registered at its anchor before the base sequence runs, and it moves into
        // the scene only if the setup's flag is set.
        RegisterRecipeItem( m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, SceneSetup.m_MoveBowlIntoScene );
        base.StartOpeningSequence();
    }

    protected override void StartClosingSequence()
    {
		// Does not close yet: the base closing sequence runs in OnToolRemoved when the controller
		// reports MixingToolRemoved.
		m_MixingToolController.RemoveToolFromBowl();
    }

    protected virtual void OnToolRemoved()
    {
        base.StartClosingSequence();

        // If closing has already reached CLOSED, the tool is unloaded now; otherwise the mixture
        // is slowed to a stop, and OnHideCompleted also unloads the tool.
        if(State == eStateId.CLOSED)
        {
            UnloadMixingTool();
        }
		else
		{
			if( m_Bowl != null )
			{
				ScalableMixture mixture = m_Bowl.BowlContentController.CurrentBowlContent as ScalableMixture;
				if( mixture != null )
				{
					mixture.StopMixingSlowly();	
				}
			}
		}
    }

    protected override void OnDisplayCompleted()
    {
        base.OnDisplayCompleted();

        ScalableMixture mixture = m_Bowl.BowlContentController.CurrentBowlContent as ScalableMixture;

        if (m_Bowl.ContainsIngredient("Egg") == true)
            mixture.EggLayerEnabled = true;

        // Copies the bowl's unmelted-ingredient state onto the mixture when display completes.
        mixture.ContainsMeltingIngredientUnmelt = m_Bowl.BowlContentController.ContainsMeltingIngredientUnmelt();          
    }

    protected override void OnHideCompleted()
    {
        base.OnHideCompleted();
        UnloadMixingTool();
    }

    protected virtual void ResetMixing()
    {
        if( m_Bowl != null && m_Bowl.BowlContentController.CurrentBowlContent != null )
        {
            ScalableMixture mixture = m_Bowl.BowlContentController.CurrentBowlContent as ScalableMixture;
            mixture.Reset();
        }
    }

    protected virtual void InitMixing( MixingTool mixingTool )
    {
        if(m_MixingToolController != null)
        {
            m_MixingToolController.Init( mixingTool );
            m_MixingToolController.MoveToolToBowl( m_SceneSetups[m_RecipeStep.SceneSetupIndex] );
        }
    }

    protected virtual void UnloadMixingTool()
    {
        m_MixingToolController.UnloadMixingTool();

        // Returns the fade anchor to this view after the tool is unloaded.
        SceneSetup.m_MixToolFadeAnchor.transform.parent = this.transform;
    }

    protected virtual void OnApplicationPause( bool pause )
    {
        if ( pause == true )
        {
            // Pausing cancels all touches so no drag is left active on resume.
            TouchManager.Instance.CancelAllTouches();
        }
    }
}
