using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// <summary>
/// Baking available to the player
/// </summary>
public class BakeStepView : BakeStepView<BakeRecipeStep> {}

/// <summary>
/// Baking available to the player
/// </summary>
public class BakeStepView<T> : RecipeStepView<T>  where T : BakeRecipeStep {
	
	#region Constants
	/// <summary>
	/// Seconds between an oven failure and the flash that resets the step.
	/// </summary>
	protected const float WAIT_TIME_BEFORE_SHOWING_RESET_BUTTON = 1f;
	
	public const string EVENT_OVEN_HEATING = "OVEN_HEATING";
	public const string EVENT_OVEN_FAIL = "OVEN_FAIL";
	public const string EVENT_OVEN_SUCCESS = "OVEN_SUCCESS";
	
	// Rescale the dessert only when it is bigger than this ratio of the shape space
	protected const float DESSERT_RESCALING_THRESHOLD = 0.9f;
	
	protected const string ITEM_TAG = "BakingObject";
	#endregion
	
	#region Properties
	public Oven m_SelectedOven;
	public Flash m_FlashAnimation;
	
	protected RecipeItem m_Dessert;
	
	protected float m_ResetTimer;
	
	// BakingCareerManager sends ohen_heating events for every recipe step when episode loads.  Need this bool to keep track of only sending one heating event for each recipe step.
	private bool m_HeatEventSent = false;
	
	#endregion
	
	public Oven SelectedOven {
		get {
			return m_SelectedOven;
		}
	}
	
	#region MonoBehaviour
	
	/// <summary>
	/// Releases the memory.
	/// </summary>
	protected override void OnDestroy () {
		
		base.OnDestroy();
		
		m_Dessert = null;
		
		if (m_SelectedOven != null) {
			m_SelectedOven.UnregisterObserver(this);
		}
		
		m_SelectedOven = null;
	}
	
	/// <summary>
	/// Reduce the reset timer and start the reset when time's up.
	/// </summary>
	protected override void Update () {
		// Call inherited version first
		base.Update ();
		
		// The reset countdown is frozen while the game is paused.
		if (PauseManager.Instance.IsPaused)
			return;
		
		// Reset sequence
		if (m_ResetTimer > 0f) {
			m_ResetTimer -= Time.deltaTime;
			// Fires once: the timer drops to zero or below and stays there until OnFail sets it
			// again.
			if (m_ResetTimer <= 0f) {
				StartReset();
			}
		}
	}
	
	#endregion
	
	#region IObserver implementation
	
	/// <summary>
	/// Callback when the Oven finish.
	/// </summary>
	public override void OnNotify (ISubject subject, object args) {
		
		base.OnNotify(subject, args);

		// The oven notifies with a bool: true means success and false means overheating.
		if (subject == m_SelectedOven) {
			if ((bool)args) {
				OnSuccess();
			}
			else {
				OnFail();
			}
		}
	}
	
	#endregion
	
	public override void OnViewLoaded (Dictionary<string, object> parameters)
	{
		base.OnViewLoaded (parameters);	
		// Try to load the dessert if it wasn't done yet
		if (m_Dessert == null)
			LoadDessert();
	}
	
	/// <summary>
	/// Disable the dessert after the fly out.
	/// </summary>
	protected override void OnDisplayCompleted() {
		
		base.OnDisplayCompleted();
		
		if (m_Dessert != null) {
			m_Dessert.gameObject.SetActive(false);
		}
	}
	#region Events callback
	
	/// <summary>
	/// Callback when the small appliance will be displayed.
	/// </summary>
	protected override void InitAppliance (ApplianceTool appliance) {
		
		// Non-oven appliances are passed straight to the base class.
		if (appliance != null && appliance is Oven) {
			
			// A previously selected oven is detached and destroyed so only one oven observes and
			// holds the dessert.
			if (m_SelectedOven != null) {
				// Remove the listerner
				m_SelectedOven.UnregisterObserver(this);
				
				// Delete the appliance
				Destroy(m_SelectedOven.gameObject);
			}
			
			m_SelectedOven = appliance as Oven;
			
			if (m_SelectedOven != null) {
				m_SelectedOven.RegisterObserver(this);
				
				// Parents the oven to this view so it is moved and destroyed together with the
				// step.
				m_SelectedOven.transform.parent = transform;
				
				// Assign the dessert to the right anchor
				SetDessert ();
				
				// The dessert is child of the oven as soon as on display.
				m_SelectedOven.Init(m_Dessert);
				
				// Sent each time a new oven is set up.
				SendEvent(EVENT_OVEN_HEATING, null);
			}
		}
		
		base.InitAppliance(appliance);
	}
	
	/// <summary>
	/// Take the dessert outside of the tool as soon as the object is removed.
	/// </summary>
	protected override void OnHideCompleted() {
		
		// The dessert is unparented first, so destroying the oven later does not destroy the
		// dessert with it.
		base.OnHideCompleted();
		
		// To not destroy with the selected oven
		m_Dessert.transform.parent = null;
	}
	
	/// <summary>
	/// Bring the dessert out and start the reset sequence.
	/// </summary>
	protected virtual void OnFail() {
		// Start the reset timer
		m_ResetTimer = WAIT_TIME_BEFORE_SHOWING_RESET_BUTTON;
		
		if (m_HeatEventSent == false) {
			SendEvent(EVENT_OVEN_FAIL, null);
			m_HeatEventSent = true;
		}
	}
	
	#endregion
	
	#region Protected
	
	/// <summary>
	/// Load the first dessert of the recipe. 
	/// You can overwrite it if you have your own dessert manager.
	/// </summary>
	protected virtual void LoadDessert() {
		// Takes the recipe item tagged BakingObject from the current step; it is loaded only once
		// because OnViewLoaded checks for null.
		m_Dessert = RecipeManager.Instance.GetRecipeItem(RecipeManager.Instance.GetCurrentRecipeStep().RetrieveComponentIDByTag(ITEM_TAG));
	}
	
	/// <summary>
	/// Assign and rearrange the dessert.
	/// </summary>
	protected virtual void SetDessert() {
		
		// Active the dessert
		m_Dessert.gameObject.SetActive(true);
		
		// Parent change
		m_Dessert.transform.parent = m_SelectedOven.m_DessertAnchor;
		
		// Reset localposition
		m_Dessert.transform.localPosition = Vector3.zero;
		
		// Reset localrotation
		m_Dessert.transform.localEulerAngles = Vector3.zero;
		
		// Reset localScale
		m_Dessert.transform.localScale = Vector3.one;
		
		// Runs after localScale has been reset to one, so the bounds it measures are at unit
		// scale.
		RescaleDessert();
		
		// This null check comes after m_Dessert has already been used, so it never skips a case
		// that the lines above would survive.
		if (m_Dessert != null) {
			RegisterRecipeItem(m_Dessert, m_SelectedOven.m_DessertAnchor.position, m_Dessert.transform.localScale, true, false);
		}
	}
	
	/// <summary>
	/// Scale down and reposition the dessert ro fit in the shape space.
	/// </summary>
	protected virtual void RescaleDessert() {
		
		// Check if needed the rescale and scale down it
		Transform aDraggableObject; // Default draggable object
		aDraggableObject = m_Dessert.transform.Find("DraggingZone");
		if (aDraggableObject != null) {
			float aScaleFactor = 0.0f;
			
			// A factor of 0 means no rescale. Example: with a space 10 wide and an object 9.5
			// wide, 9.5 > 9, so the factor is 9 / 9.5 ≈ 0.947.
			if (aDraggableObject.collider.bounds.size.x > m_SelectedOven.m_DessertSpace.bounds.size.x * DESSERT_RESCALING_THRESHOLD) {
				// Compute a scale factor but don't apply scale now, 
				// because we want to make sure height will fit within the allowed number too.
				aScaleFactor = (m_SelectedOven.m_DessertSpace.bounds.size.x * DESSERT_RESCALING_THRESHOLD / aDraggableObject.collider.bounds.size.x);
			}
			
			if (aDraggableObject.collider.bounds.size.y > m_SelectedOven.m_DessertSpace.bounds.size.y * DESSERT_RESCALING_THRESHOLD)  {	
				// Taken when the width did not need rescaling, or when it is smaller than the width
				// factor.
				float aNewScaleFactor = (m_SelectedOven.m_DessertSpace.bounds.size.y * DESSERT_RESCALING_THRESHOLD) / aDraggableObject.collider.bounds.size.y;
				
				// apply the smaller of the 2 factors.
				if(aScaleFactor == 0.0f || aNewScaleFactor < aScaleFactor)
					aScaleFactor = aNewScaleFactor;
			}
			
			// apply the scale if any
			if(aScaleFactor != 0.0f) {
				// After scaling, the dessert is shifted by the gap between the object's bottom and
				// the space's bottom, which lines the two bottoms up.
				m_Dessert.transform.localScale *= aScaleFactor;
				// reposition it
				float aHeightDelta = aDraggableObject.collider.bounds.min.y - m_SelectedOven.m_DessertSpace.bounds.min.y;
				m_Dessert.transform.localPosition = new Vector3(m_Dessert.transform.localPosition.x, m_Dessert.transform.localPosition.y - aHeightDelta, m_Dessert.transform.localPosition.z);
			}
		}
	}
	
	protected override void Reset() {
		
		base.Reset();
		
		// Initialising the oven again after its reset re-registers this view with the oven button
		// and restarts the burst particles.
		if (m_SelectedOven != null) {
			m_SelectedOven.Reset();
			m_SelectedOven.Init(m_Dessert);
		}
		
		m_HeatEventSent = false;
	}
	
	/// <summary>
	/// Flash reset.
	/// </summary>
	protected virtual void StartReset() {
		
		if (m_FlashAnimation != null) {
			// Reset runs as the flash callback, so the step is restored while the flash covers the
			// screen.
			m_FlashAnimation.Play(Reset, null);
		}
	}
	
	/// <summary>
	/// Oven finished.
	/// </summary>
	protected virtual void OnSuccess() {
		SendEvent(EVENT_OVEN_SUCCESS, null);
		OnNextStep();
	}
	
	#endregion
}
