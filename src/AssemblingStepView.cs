using System.Security;
using UnityEngine;

/// <summary>
/// Non-generic view bound to AssemblingRecipeStep.
/// </summary>
public class AssemblingStepView : AssemblingStepView<AssemblingRecipeStep>
{
}

#region AssemblingStepView
/// <summary>
/// Assembling available to the player
/// </summary>
public class AssemblingStepView<T> : RecipeStepView<T>  where T : AssemblingRecipeStep {
	
	public AssembleSceneSetup[] m_SceneSetups;
	
	public LineHintAnimation m_Hint;
	
	protected Dessert m_Dessert;
	
	protected AssembleSceneSetup SceneSetup {
		get {
			// Returns null until a step is loaded; otherwise SceneSetupIndex must be a valid index
			// into m_SceneSetups or this throws.
			return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null;
		}
	}
	
	/// <summary>
	/// Releases the memory.
	/// </summary>
	protected override void OnDestroy() {
		
		base.OnDestroy();
		
		m_Dessert = null;
	}
	
	/// <summary>
	/// We want the dessert we need to assemble in the oven.
	/// </summary>
	public override void LoadStep() {
		
		base.LoadStep();
		
     	if (m_RecipeStep != null) {
			
			// The dessert is looked up by the step's dessert key; a key missing from
			// DessertsInRecipe throws here rather than leaving m_Dessert null.
			m_Dessert = RecipeManager.Instance.DessertsInRecipe[m_RecipeStep.RecipeStepDessert(string.Empty)];
			
			// Registering makes this view receive the ASSEMBLING and ASSEMBLED events handled in
			// OnNotify.
			m_Dessert.AssembleController.RegisterObserver(this);
			
		}
	}
	
	/// <summary>
	/// Callback when the assembling is complete.
	/// </summary>
	public override void OnNotify(ISubject subject, object args) {
		
		base.OnNotify(subject, args);
		
		// Events from other subjects or with other argument types are passed to the base class
		// only and otherwise ignored.
		if (subject is AssembleController && args is AssembleController.eAssemblingEvent) {
			switch ((AssembleController.eAssemblingEvent)args) {
				
				case AssembleController.eAssemblingEvent.ASSEMBLING: {
					
					// Hide the hint
					m_Hint.StopAnimation();
					// The first assembling event hides the hint, so it is shown only until the
					// player starts.
					m_Hint.gameObject.SetActive(false);
					
					break;
				}
				
				case AssembleController.eAssemblingEvent.ASSEMBLED: {
	
					// Disable the collider
					m_Dessert.AssembleController.m_TopLayer.GetComponent<Assemblable>().enabled = false;
		
					// End the step
					OnNextStep();
					
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Going back to this step clears any partial assembly and re-enables the top layer collider.
	/// </summary>
	protected override void OnPreviousStep() {
		base.OnPreviousStep();
		// reset the assembling
		ResetAssembling();
	}
	
	/// <summary>
	/// Fly in the dessert
	/// </summary>
	protected override void StartOpeningSequence (){
		
		// Add the recipe step dessert to the manager list
		RegisterRecipeItem(m_Dessert, SceneSetup.m_DessertAnchor.position, SceneSetup.m_DessertAnchor.localScale, true, true);
		
		//Parent class
		base.StartOpeningSequence();
	}
	
	/// <summary>
	/// Callback when the Sider show / hide animation is complete
	/// </summary>
	protected override void OnDisplayCompleted() {
		
		// The collider is enabled only after the display animation completes, so the player cannot
		// assemble while the dessert is still flying in.
		base.OnDisplayCompleted();
		
		// Enable the collider
		m_Dessert.AssembleController.m_TopLayer.GetComponent<Assemblable>().enabled = true;
		
		// Display the hint
		m_Hint.gameObject.SetActive(true);
		m_Hint.StartAnimation();
	}
	
	/// <summary>
	/// Resets the assambling the current Dessert.
	/// </summary>
	protected virtual void ResetAssembling() {
		// Does nothing before LoadStep has assigned a dessert.
		if (m_Dessert != null) {
			// Reset the assembling
			m_Dessert.AssembleController.Reset();
			
			// Enable the collider
			m_Dessert.AssembleController.m_TopLayer.GetComponent<Assemblable>().enabled = true;
		}
	}
	
	/// <summary>
	/// Deactivate touch on app pause
	/// </summary>
	protected virtual void OnApplicationPause(bool pause) {
		if (pause)
			TouchManager.Instance.CancelAllTouches();
	}
}
#endregion
