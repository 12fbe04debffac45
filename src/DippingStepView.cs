/*
 * Drives a dipping step. On load, it looks up the step's bowl and dessert, picks the object to dip
 * (the dessert, or on appliance steps the appliance chosen in InitAppliance) and places the items
 * at the anchors of the step's scene setup. When the view opens, the dippable object's
 * DippingController is initialised with the bowl and observed. Its events then reveal the dipping
 * layer, pause or resume inactivity hints and finish the step. OnStepChanged stops observing the
 * controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class DippingStepView : DippingStepView<DippingRecipeStep>
{
}

public class DippingStepView<T> : RecipeStepView<T> where T : DippingRecipeStep
{
	public DippingSceneSetup[] m_SceneSetups;
	
	protected Bowl m_Bowl;
	protected Dessert m_Dessert;
	
	protected RecipeItem m_DippableObject;
	
	protected DippingSceneSetup SceneSetup
    {
        // The index goes straight into the array, so index 2 needs at least three setups or it
        // throws. The property is null only while there is no recipe step.
        get { return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null; }
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		m_Bowl = null;
		m_Dessert = null;
		m_DippableObject = null;
	}
	
	public override void OnNotify(ISubject subject, System.Object args)
    {
        base.OnNotify(subject, args);

        // The base class handles every notification first. Only dipping events from a
        // DippingController get the extra handling below.
        if (subject is DippingController && args is DippingController.eDippingEvent)
        {
            switch((DippingController.eDippingEvent)args)
            {
                case DippingController.eDippingEvent.DIP_COMPLETED:
                    OnDipping();
					break;
                case DippingController.eDippingEvent.DIP_SEQUENCE_COMPLETED:
					OnDippingSequenceCompleted();
					break;
				// Inactivity hints stop while the player drags and restart if they let go outside
				// the target zone.
				case DippingController.eDippingEvent.DRAG_BEGAN:
					InactivityManager.Instance.StopAllInactivityObjects();
					break;
				case DippingController.eDippingEvent.DRAG_RELEASE_OUTSIDE_TARGET_ZONE:
					InactivityManager.Instance.StartInactivityObject();
					break;
            }
        } 		
    }
	
	protected override void OnStepViewLoaded(Dictionary<string, System.Object> parameters) 
	{
		base.OnStepViewLoaded(parameters);
		
		// If the item is not a Bowl, the cast gives null, and the bowl is then neither registered
		// nor used for tinting.
		m_Bowl = RecipeManager.Instance.BowlsInRecipe[ m_RecipeStep.RecipeStepBowl() ] as Bowl;
		m_Dessert = RecipeManager.Instance.DessertsInRecipe[ m_RecipeStep.RecipeStepDessert() ];

		// On appliance steps the dessert is never the dipped object. Hiding the layer makes the
		// dip start from an undipped look.
		if (m_Dessert is IDippable && !m_RecipeStep.UseApplianceForDipping)
		{
			m_DippableObject = m_Dessert;
			(m_Dessert as IDippable).HideDippingLayer();
		}
        	
        if (m_Dessert != null) RegisterRecipeItem(m_Dessert, SceneSetup.m_DessertAnchor.position, SceneSetup.m_DessertAnchor.transform.localScale, false);
		// Only the bowl's registration also passes the setup's m_MoveBowlIntoScene flag.
		if (m_Bowl != null) RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.transform.localScale, true, SceneSetup.m_MoveBowlIntoScene);
	} 
	
	protected override void InitAppliance(ApplianceTool appliance) 
	{
		// Appliances that are not dippable, or that arrive on non-appliance steps, go straight to
		// the base setup.
		if (appliance is IDippable && m_RecipeStep.UseApplianceForDipping)
		{
			m_DippableObject = appliance;
			(m_DippableObject as IDippable).HideDippingLayer();
			
			RegisterRecipeItem(appliance, SceneSetup.m_ApplianceAnchor.position, SceneSetup.m_ApplianceAnchor.transform.localScale, false);
			
			//display appliance immediately
			m_ItemPositionner.DisplaySingleItem(appliance);
		}
		
		base.InitAppliance(appliance);
	}
	
    protected override void OnItemDisplayStarted()
    {
        base.OnItemDisplayStarted();

        //make sure dessert is inactive
        if (m_Dessert != null && m_Dessert.GetComponentInChildren<TouchableObject>() != null)
            m_Dessert.GetComponentInChildren<TouchableObject>().IsActive = false;
    }

	protected override void Reset()
	{
		base.Reset();

		// The layer is hidden again so that a repeated step starts undipped.
		if (m_DippableObject != null && m_DippableObject is IDippable)
		{
			(m_DippableObject as IDippable).HideDippingLayer();
		}
	} 
	
	protected override void OnViewOpened() 
	{
		base.OnViewOpened();
		// The value is null when neither the dessert nor the appliance qualified. In that case no
		// controller is set up and no inactivity object is added.
		if (m_DippableObject != null)
		{
			m_DippableObject.GetComponent<DippingController>().Init(m_Bowl);
			m_DippableObject.GetComponent<DippingController>().RegisterObserver(this);
			
			InactivityManager.Instance.AddInactivityObject(m_DippableObject.gameObject);
		}
	}

	protected override void OnStepStarted() 
	{
		base.OnStepStarted();
        InactivityManager.Instance.StartInactivityObject();
	}
	
	protected virtual void OnDipping()
	{
		// The revealed layer is given the bowl's average tint.
		if (m_DippableObject != null && m_DippableObject is IDippable)
		{
			(m_DippableObject as IDippable).RevealDippingLayer( m_Bowl.GetAverageTint() );
		}
		
		// Bowls that implement IDippingContainer are told about each single dip.
		if (m_Bowl != null && m_Bowl is IDippingContainer)
		{
			(m_Bowl as IDippingContainer).OnObjectDipped();
		}
	}

	protected override void OnStepChanged() 
	{
		base.OnStepChanged();
		// Unregistering keeps the controller's later events from reaching this view once the step
		// has changed.
		if (m_DippableObject != null)
		{
			m_DippableObject.GetComponent<DippingController>().UnregisterObserver(this);
		}
	}
	
	protected virtual void OnDippingSequenceCompleted()
    {
	    // The step ends only when the whole dip sequence is done, not after a single dip.
	    OnStepFinish();
    }
}
