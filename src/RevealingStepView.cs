using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------------
/// <summary>
/// Revealing step view.
/// </summary>
//-------------------------------------------------------------------------
public class RevealingStepView : RevealingStepView<RevealingRecipeStep> {
}

//-------------------------------------------------------------------------
/// <summary>
/// Revealing step view.
/// </summary>
//-------------------------------------------------------------------------
public class RevealingStepView<T> : RecipeStepView<T>, ITrayListener where T : RevealingRecipeStep {
	// constants
	protected const float PADDING_BETWEEN_BUTTONS = 50;
	protected const float BUTTON_PLACEMENT_DURATION = 1f;

	// public variables
	public RevealingSceneSetup[] m_SceneSetups;
	public AudioClip m_LoopSFXStart;
	public AudioClip m_LoopSFXLoop;
	public AudioClip m_LoopSFXEnd;

	// protected variables
	protected RevealingCanvas[] m_Canvas;
	protected RevealingTool m_RevealingTool;
	protected RecipeItem m_TargetItem;
	protected string m_ItemTag = "RevealingObject";
	protected string m_CurrentRevealColor = string.Empty;
	
	protected List<ApplianceButton> m_ApplianceButtons = new List<ApplianceButton>();
	protected List<InterpolationAnimation> m_ApplianceButtonAnimations = new List<InterpolationAnimation>();

	protected float m_CompletionThreshold = 1.0F;

	// accessors
	protected RevealingSceneSetup SceneSetup {
		get {
			// The step's index must be within m_SceneSetups.
			return (m_RecipeStep != null) ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null;
		}
	}
	
	// destructor
	protected override void OnDestroy() {
		base.OnDestroy();

		if (m_Canvas != null) {
			foreach (RevealingCanvas canvas in m_Canvas) {
				if (canvas != null) {
					canvas.UnregisterObserver(this);
				}
			}
			m_Canvas = null;
		}

		m_ApplianceButtons.Clear();
		m_ApplianceButtons = null;

		m_ApplianceButtonAnimations.Clear();
		m_ApplianceButtonAnimations = null;
	}

	// load step
	public override void LoadStep() {
		base.LoadStep();

		if (m_RecipeStep != null) {
			for (int i = 0; i < m_SceneSetups.Length; ++i) {
				// Only the setup chosen by the step stays active; all others are disabled.
				m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex);
			}
		}
	}

	// Called when the step has started
	protected override void OnStepStarted() {
		base.OnStepStarted();

		// The order matters here. Canvases must be found before brushes, checkpoints, enabling and
		// the hint use m_Canvas, and SetRevealingMode needs the tool from InitAppliance.
		FindCanvas();
		SetRevealingMode();
		GenerateCheckpoints();
		SetCanvasEnabled(true);
		LoadAndPlaceButtons ();
		StartCanvasHint();

		// Open the tray.
		if (m_TrayController != null) {
			m_TrayController.OpenTray();
		}
	}
	// Override
	protected override void OnStepViewLoaded(Dictionary<string, object> parameters) {
		base.OnStepViewLoaded(parameters);

		HideNextButton();

		// The step's own threshold is passed as the fallback for the configuration lookup under
		// the same key.
		m_CompletionThreshold = ConfigurationManager.Instance.GetFloatValue(RevealingRecipeStep.REVEALING_COMPLETION_THRESHOLD_KEY, m_RecipeStep.CompletionThreshold);

		// Loads the target item
		m_TargetItem = RecipeManager.Instance.GetRecipeItem(RecipeManager.Instance.GetCurrentRecipeStep().RetrieveComponentIDByTag(m_ItemTag));

		// register it
		RegisterRecipeItem(m_TargetItem, SceneSetup.m_RecipeItemAnchor.position, SceneSetup.m_RecipeItemAnchor.localScale);
	}
	
	// Load the trays.
	protected override void LoadTray() {
		base.LoadTray();
		
		// Inits the colors tray.
		if (m_TrayController != null) {
			m_TrayController.TrayListener = this;
		}
	}

	// Init the appliance
	protected override void InitAppliance(ApplianceTool revealingTool) {
		// SetRevealingMode, LoadAndPlaceButtons and SetTool all read m_RevealingTool as set here.
		m_RevealingTool = revealingTool as RevealingTool;
		PlaceTool();
		base.InitAppliance(revealingTool);
	}

	// Places the tool.
	protected virtual void PlaceTool() {
		if (m_RevealingTool != null) {
			// The tool is parented to the view at zero local offset; only its visual is moved to
			// the scene setup's tool anchor.
			m_RevealingTool.transform.parent = this.transform;
			m_RevealingTool.transform.localPosition = Vector3.zero;
			m_RevealingTool.transform.localEulerAngles = Vector3.zero;
			m_RevealingTool.m_ToolVisual.transform.position = SceneSetup.m_ToolAnchor.transform.position;
		}
	}

	// Loads and places the buttons.
	protected virtual void LoadAndPlaceButtons() {
		List<string> appliances = RecipeManager.Instance.GetCurrentRecipeStep().Appliances;
		
		// Calculate our height proportionally with all the togglers that we have
		float buttonHeight = (SceneSetup.m_ApplianceButtonsAnchor.size.y - (PADDING_BETWEEN_BUTTONS * (appliances.Count - 1))) / (appliances.Count);
		
		for (int i = 0; i < appliances.Count; i++) {
			ApplianceButton applianceButton = RecipeAssetsLoader.LoadAssetItem<ApplianceButton>(appliances[i]);
			
			if (applianceButton != null) {
				applianceButton.transform.parent = SceneSetup.m_ApplianceButtonsAnchor.transform;
				m_ApplianceButtons.Add(applianceButton);
				applianceButton.RegisterObserver(this);
				
				// Place on initial toggler position
				float xPos = SceneSetup.m_ApplianceButtonsAnchor.transform.position.x;
				float yPos = SceneSetup.m_ApplianceButtonsAnchor.bounds.max.y - (buttonHeight / 2);
				float zPos = SceneSetup.m_ApplianceButtonsAnchor.transform.position.z;
				
				// Button i sits i × (height + padding) below the first, whose centre is half a
				// height under the anchor's top.
				yPos -= i * (buttonHeight + PADDING_BETWEEN_BUTTONS);
				
				Vector3 size = applianceButton.GetComponent<BoxCollider>().bounds.size;
				// Both axes use buttonHeight over the collider height, so the button keeps its
				// aspect ratio while fitting that height.
				float scaleX = applianceButton.transform.localScale.x * buttonHeight / size.y;
				float scaleY = applianceButton.transform.localScale.y * buttonHeight / size.y;

				InterpolationAnimation animation = InterpolationAnimation.InterpolateObject(applianceButton.gameObject, new Vector3(xPos, yPos, zPos), Vector3.zero, new Vector3(scaleX, scaleY, 1), BUTTON_PLACEMENT_DURATION, InterpolationAnimation.EaseInOutType.Quad, null);
				// The animation runs in world space because the target comes from world bounds and
				// positions.
				animation._IsLocal = false;
				animation.StartAnimation();
				
				m_ApplianceButtonAnimations.Add(animation);
			}
		}
		
		if (m_ApplianceButtons != null && m_ApplianceButtons.Count > 0) {
			// Select the toggler of the current tool
			foreach (ApplianceButton toggler in m_ApplianceButtons) {
				// Only the button whose name matches the current tool's ID is shown selected.
				toggler.SetSelected(toggler.m_ApplianceName == m_RevealingTool.ItemID);
			}
		}
	}

	// clears all the canvas
	protected virtual void ClearCanvas() {
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.Clear(Color.clear);
			canvas.Evaluation.Reset();
			canvas.IsEnabled = false;
		}
	}
	
	// generates the checkpoints
	protected virtual void GenerateCheckpoints() {
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.Evaluation.GenerateCheckpoints();
		}
	}
	
	// Start the hint.
	protected virtual void StartCanvasHint() {
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.StartHint();
		}
	}

	// Stop the hint.
	protected virtual void StopCanvasHint() {
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.StopHint();
		}
	}
	
	// Set canvas enabled/disabled
	protected virtual void SetCanvasEnabled(bool isEnabled) {
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.IsEnabled = isEnabled;
		}
	}
	
	// Finds the canvas.
	protected virtual void FindCanvas() {
		// If there is no parent, then find it based it type inside the hierarchy.
		if (string.IsNullOrEmpty(m_RecipeStep.CanvasParent)) {
			m_Canvas = (RevealingCanvas[])FindObjectsOfType(typeof(RevealingCanvas));
			// Add each canvas as observer
			foreach (RevealingCanvas canvas in m_Canvas) {
				if (canvas != null) {
					canvas.RegisterObserver(this);
				}
			}
		}
		// Otherwise, find it based on the parent we are given
		else if (m_TargetItem != null) {
			// Find the canvas parent.
			Transform canvasParent = BakingUtils.FindTransformInHierarchy(m_TargetItem.transform, m_RecipeStep.CanvasParent);

			if (canvasParent != null) {
				// The search is limited to the named transform under the target item. If either is
				// not found, m_Canvas keeps its previous value.
				m_Canvas = canvasParent.gameObject.GetComponentsInChildren<RevealingCanvas>();

				for (int i = 0; i < m_Canvas.Length; ++i) {
					if (m_Canvas[i] != null) {
						m_Canvas[i].RegisterObserver(this);
					}
				}
			}
		}
	}

	// Sets the canvas color.
	protected virtual void SetCanvasColor(ScrollDataItem scrollDataItem) {		
	}

	// Called when reveal has been completed for the scene.
	protected virtual void OnRevealingCompleted() {
		ShowNextButton();
	}

	// Sets the revealing mode
	protected virtual void SetRevealingMode() {
		// Sets the brush logic
		foreach (RevealingCanvas canvas in m_Canvas) {
			canvas.SetBrushScale(m_RevealingTool.m_InLineBrushScale, m_RevealingTool.m_OutLineBrushScale);
			canvas.BrushTexture = m_RevealingTool.m_BrushTexture;
		}
	}
	
	// Override when changing the step.
	protected override void OnStepChanged() {
		base.OnStepChanged ();
		StopCanvasHint();
		SetCanvasEnabled(false);
		
		foreach (InterpolationAnimation animation in m_ApplianceButtonAnimations)
		{
			if(animation != null)
			{
				animation.StopAnimation(true);
			}
		}
	}
	
	// Override when going back to the previous step.
	protected override void OnPreviousStep () {
		base.OnPreviousStep ();
		ClearCanvas();
	}
	
	// Sets the new tool.
	protected virtual void SetTool(string applianceName) {
		// Tapping the current tool reloads nothing; only the selection highlight is refreshed.
		if (m_RevealingTool == null || applianceName != m_RevealingTool.ItemID) {
			// Destroys the previous one
			if (m_RevealingTool != null) {
				DestroyImmediate(m_RevealingTool.gameObject);
			}

			// Gets the new one based on the item id given.
			m_RevealingTool = LoadApplianceTool(applianceName) as RevealingTool;

			// Place it at the proper location.
			PlaceTool();
			
			SetRevealingMode();
		}

		if (m_ApplianceButtons != null) {
			foreach (ApplianceButton toggler in m_ApplianceButtons) {
				toggler.SetSelected(toggler.m_ApplianceName == applianceName);
			}
		}
	}

	// Checks completion to update the next step.
	protected virtual void CheckCompletion() {
		foreach (RevealingCanvas canvas in m_Canvas) {
			// One canvas reaching the threshold is enough. Later evaluation notifications call
			// OnRevealingCompleted again.
			if (canvas.Evaluation.Percentage >= m_CompletionThreshold) {
				OnRevealingCompleted();
				break;
			}
		}
	}

	// Called when a canvas is touched
	protected virtual void OnCanvasTouched(RevealingCanvas canvas) {
		// Add step type to our informations
		if (!m_RecipeStep.AddedItems.ContainsKey(m_CurrentRevealColor)) {
			m_RecipeStep.AddItem(m_CurrentRevealColor, 1.0F);
		}

		// The hint stops on the first touch and is not restarted here.
		StopCanvasHint();

		if (null != m_LoopSFXLoop) {
			AudioManager.Instance.PlayLoopingSFX("Revealing", m_LoopSFXStart, m_LoopSFXLoop, m_LoopSFXEnd);
		}
	}
	
	// Override
	protected override void OnItemDisplayStarted () {
		base.OnItemDisplayStarted ();

		FindCanvas();
		// Canvases are looked up again each time items start displaying, then wiped, reset and
		// disabled until the step starts.
		ClearCanvas();

		if (m_TrayController != null) {
			ScrollItemController itemController = m_TrayController.TrayDataController.m_ScrollItemController;
			ScrollDataItem selectedItem = itemController.GetSelectedComponent();

			if (selectedItem != null) {
				// Sets the canvas.
				SetCanvasColor(selectedItem);
				m_TrayController.HighlightItem(selectedItem.m_ItemId);
			}
		}
	}

	// Receive notification
	public override void OnNotify(ISubject subject, object args) {
		base.OnNotify(subject, args);

		// When an appliance button is tapped
		if (subject is ApplianceButton) {
			// ApplianceButton arguments are cast to TouchableComponentState, and only taps act. A
			// locked appliance opens the store instead of switching tools.
			if ((TouchableComponent.TouchableComponentState)args == TouchableComponent.TouchableComponentState.TAPPED) {
				if (LockableItem.IsItemUnlocked(((ApplianceButton)subject).m_ApplianceName)){
					SetTool(((ApplianceButton)subject).m_ApplianceName);
				}
				else {
					GenericFunctions.Instance.OpenStore(MORE_APPS_LOCATION, ((ApplianceButton)subject).m_ApplianceName);
				}
			}
		}

		if (subject is RevealingCanvas) {
			// CanvasEvaluation arguments come from the forwarding in RevealingCanvas and trigger
			// the completion check. Touch states start or stop the looping sound.
			if (args is CanvasEvaluation) {
				// Check for completion
				CheckCompletion();
			}
			else if (args is TouchableComponent.TouchableComponentState && (TouchableComponent.TouchableComponentState)args == TouchableComponent.TouchableComponentState.TOUCH_BEGAN) {
				// Get the tap to paint step progression
				OnCanvasTouched((RevealingCanvas)subject);
			}
			else if ((TouchableComponent.TouchableComponentState)args == TouchableComponent.TouchableComponentState.TOUCH_ENDED && null != m_LoopSFXLoop) {
				// Any other argument from a canvas is cast to TouchableComponentState.
				AudioManager.Instance.StopLoopingSFX("Revealing");
			}
		}
	}

	#region ITrayListener
	public virtual void OnItemTouchTap(ItemContainer itemContainer) {
		SetCanvasColor(itemContainer.ScrollDataItem);
	}

	public virtual void OnItemTouchDrag(ItemContainer itemContainer) {
	}

	public virtual void OnItemTouchDrop(ItemContainer itemContainer) {
		SetCanvasColor(itemContainer.ScrollDataItem);
	}
	#endregion
}
