/*
 * Runs the fruit-pop cutting step as a state machine that repeats per fruit. The tray picks a
 * fruit, the bowl is swapped for the cutting board, the player slices with the cutting tool, the
 * tool glides back to its anchor, and the bowl returns while a droppable copy of the fruit falls
 * into it. Notifications from the board, the slicing sequence, the bowl and the droppable, plus
 * tray callbacks and the tool animation's completion, each call UpdateToNextState. That call
 * advances m_CurrentState one step and runs the new state's action. The loop stops once
 * MaxIngredientReached is true.
 */
using UnityEngine;

public class FruitPopIngredientCuttingStepView : RecipeStepView<FruitPopIngredientCuttingRecipeStep>, ITrayListener
{
	public enum eCuttingIngredientState
	{
		NONE,
		CHOOSING_INGREDIENT,
		TRANSITION_TO_CUTTING,
		TRANSITION_TO_BOWL,
		CUTTING,
		MOVE_TOOL_TO_ANCHOR,
		DROPPING,
		EXIT
	}

	protected const string CUTTABLE_PATH = "IngredientObject/Cuttable";
	
	/// <summary>
	/// Duration, in seconds, of the tool's return animation after slicing.
	/// </summary>
	protected const float WAITING_TIME_AFTER_CUTTING = 0.50f;

	public const string EVENT_ON_ITEM_ADDED				= "ON_ITEM_ADDED";
	public const string EVENT_ON_SLICING				= "ON_SLICING";
	public const string EVENT_INGREDIENT_SELECTED		= "INGREDIENT_SELECTED";
	public const string EVENT_DROP_FRUIT				= "FRUIT_DROPPED";

	public IngredientCuttingSceneSetup[] m_SceneSetups;

	protected CuttingTool			m_CuttingTool;
	protected RecipeItem			m_CuttingBoard;
	protected SlicingSequence		m_CuttingSequence;
	protected Bowl					m_Bowl;
	protected DroppableIngredient	m_DroppableIngredient;

	/// <summary>
	/// Stays NONE until OnStepStarted makes the first transition.
	/// </summary>
	protected eCuttingIngredientState	m_CurrentState = eCuttingIngredientState.NONE;
	protected float						m_Timer = 0;
	protected InterpolationAnimation	m_CurrentAnimation;
	protected string					m_CurrentIngredient = string.Empty;
	
	
	protected IngredientCuttingSceneSetup SceneSetup
	{
		get
		{
			// Picks the setup matching the step's SceneSetupIndex, or null before step data is
			// assigned.
			return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null;
		}
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Activation
		m_CuttingTool = null;
		m_CuttingBoard = null;
		m_CuttingSequence = null;
		if (m_Bowl != null)
		{
			m_Bowl.UnregisterObserver(this);
			m_Bowl = null;
		}

		if (m_CurrentAnimation != null)
		{
			// The completion delegate is cleared first, so stopping the animation cannot call
			// OnToolBackToAnchor on a destroyed view.
			m_CurrentAnimation.m_InterpolationCompleteDelegate = null;
			m_CurrentAnimation.StopAnimation(true);
			m_CurrentAnimation = null;
		}

		m_DroppableIngredient = null;
		
	}
	
	#region ITrayListener implementation
	
	public virtual void OnItemTouchTap(ItemContainer itemContainer)
	{
		// Tapping and dropping a tray item both start cutting that fruit; dragging does nothing.
		CreateCuttableIngredient(itemContainer.m_ItemId);
	}
	
	public virtual void OnItemTouchDrag(ItemContainer itemContainer)
	{
	}
	
	public virtual void OnItemTouchDrop(ItemContainer itemContainer)
	{
		CreateCuttableIngredient(itemContainer.m_ItemId);
	}
	
	#endregion
	
	
	// LOADING
	public override void LoadStep()
	{
		base.LoadStep();
		
		// Scene setup
		if (m_RecipeStep != null)
		{
			for (int i = 0 ; i < m_SceneSetups.Length ; ++i)
			{
				// Only the setup at the step's index stays active.
				m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex);
			}
			
			// The bowl comes from RecipeManager for the current step and starts hidden; observing
			// it lets OnNotify see it being displayed again.
			m_Bowl = RecipeManager.Instance.BowlsInRecipe[ RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl(string.Empty) ] as Bowl;
			m_Bowl.RegisterObserver(this);
			
			m_ItemPositionner.HideSingleItem(m_Bowl);
			
			// Cutting Board
			m_CuttingBoard = SceneSetup.m_CuttingBoard;
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (subject is RecipeItem && (RecipeItem) subject == m_CuttingBoard)
		{
			if (args is RecipeItem.eItemState)
			{
				switch ((RecipeItem.eItemState) args)
				{
				// The board is displayed by TransitionToCutting, so advancing here moves
				// TRANSITION_TO_CUTTING to CUTTING.
				case RecipeItem.eItemState.DISPLAYED :
					// cutting board displayed
					UpdateToNextState();
					break;
				case RecipeItem.eItemState.HIDDEN :
					OnCuttingBoardHidden();
					break;
				default:
					break;
				}
			}
		}
		else if (subject is SlicingSequence)
		{
			if (args is SlicingSequence.eSlicingEvent)
			{
				switch ((SlicingSequence.eSlicingEvent) args)
				{
				case SlicingSequence.eSlicingEvent.SLICING_SUCCESSFUL :
					UpdateToNextState();
					break;
				}
			}
		}
		else if (subject is Bowl)
		{
			if (args is RecipeItem.eItemState)
			{
				// A bowl display counts only during TRANSITION_TO_BOWL; displays in other states
				// are ignored.
				if ((RecipeItem.eItemState)args == RecipeItem.eItemState.DISPLAYED
				    && m_CurrentState == eCuttingIngredientState.TRANSITION_TO_BOWL)
				{
					OnBowlDisplayed();
				}
			}
		}
		else if (subject is DroppableIngredient)
		{
			// Any notification from a droppable is taken as the drop finishing.
			OnDropCompleted();
		}
	}
	
	/// <summary>
	/// Order: NONE, CHOOSING_INGREDIENT, TRANSITION_TO_CUTTING, CUTTING, MOVE_TOOL_TO_ANCHOR,
	/// TRANSITION_TO_BOWL, DROPPING, then back to CHOOSING_INGREDIENT for the next fruit.
	/// </summary>
	protected virtual void UpdateToNextState()
	{
		eCuttingIngredientState previousState = m_CurrentState;

		switch (m_CurrentState)
		{
		case eCuttingIngredientState.NONE :
			m_CurrentState = eCuttingIngredientState.CHOOSING_INGREDIENT;
			break;
		case eCuttingIngredientState.CHOOSING_INGREDIENT :
			m_CurrentState = eCuttingIngredientState.TRANSITION_TO_CUTTING;
			break;
		case eCuttingIngredientState.TRANSITION_TO_CUTTING :
			m_CurrentState = eCuttingIngredientState.CUTTING;
			break;
		case eCuttingIngredientState.CUTTING :
			m_CurrentState = eCuttingIngredientState.MOVE_TOOL_TO_ANCHOR;
			break;
		case eCuttingIngredientState.MOVE_TOOL_TO_ANCHOR :
			m_CurrentState = eCuttingIngredientState.TRANSITION_TO_BOWL;
			break;
		case eCuttingIngredientState.TRANSITION_TO_BOWL :
			m_CurrentState = eCuttingIngredientState.DROPPING;
			break;
		case eCuttingIngredientState.DROPPING :
			m_CurrentState = eCuttingIngredientState.CHOOSING_INGREDIENT;
			break;
		}
		
		// States with no case, such as EXIT, leave m_CurrentState unchanged, so no action runs.
		if (previousState != m_CurrentState)
		{
			OnStateChanged(previousState);
		}
	}
	
	protected virtual void OnStateChanged(eCuttingIngredientState previousState)
	{
		switch (m_CurrentState)
		{
			case eCuttingIngredientState.CHOOSING_INGREDIENT :
				StartChooseIngredientSequence();
				break;
			case eCuttingIngredientState.TRANSITION_TO_CUTTING :
				TransitionToCutting();
				break;
			case eCuttingIngredientState.CUTTING :
				StartCuttingSequence();
				break;
			case eCuttingIngredientState.MOVE_TOOL_TO_ANCHOR :
				MoveToolBackToAnchor();
				break;
			case eCuttingIngredientState.TRANSITION_TO_BOWL :
				TransitionToBowl();
				break;
			case eCuttingIngredientState.DROPPING :
				DropIngredientIntoBowl();
				break;
		}
	}
	
	protected override void StartOpeningSequence()
	{
		// The bowl is registered before the base opening sequence and the board after it;
		// observing the board routes its display and hide events to OnNotify.
		RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, true);
		
		base.StartOpeningSequence();
		
		// Manage Cutting board's appearance
		RegisterRecipeItem(m_CuttingBoard, SceneSetup.m_CuttingBoardAnchor.position, SceneSetup.m_CuttingBoardAnchor.localScale, false, true);
		// Register to its events
		m_CuttingBoard.RegisterObserver(this);
	}
	
	protected override void OnViewOpened()
	{
		// With appliance loading off at open, the tool is loaded later by StartCuttingSequence,
		// when it is still null.
		m_LoadApplianceOnViewOpened = false;
		
		base.OnViewOpened();
	}
	
	protected override void OnStepStarted()
	{
		base.OnStepStarted();
		
		// Moves NONE to CHOOSING_INGREDIENT, which opens the tray.
		UpdateToNextState();
	}
	
	protected override void LoadTray()
	{
		base.LoadTray();
		
		if (m_TrayController != null)
		{
			// Routes the tray's tap, drag and drop callbacks to this view.
			m_TrayController.TrayListener = this;
		}
	}
	
	protected virtual void CreateCuttableIngredient(string ingredient)
	{
		m_CurrentIngredient = ingredient;
		m_CuttingSequence = LoadCuttableIngredient(ingredient);
		m_CuttingSequence.transform.parent = SceneSetup.m_IngredientAnchor;
		// Parented to the ingredient anchor and shifted by the prefab's own m_PositionOffset.
		m_CuttingSequence.transform.localPosition = Vector3.zero + m_CuttingSequence.m_PositionOffset;
		
		OnIngredientCreated();
	}
	
	protected virtual void OnIngredientCreated()
	{
		HideNextButton();
		if (m_TrayController != null)
		{
			m_TrayController.CloseTray();
		}
		
		// From CHOOSING_INGREDIENT this moves to TRANSITION_TO_CUTTING, which shows the board.
		UpdateToNextState();
		
		SendEvent(EVENT_INGREDIENT_SELECTED, m_CurrentIngredient);
	}
	
	protected virtual void OnDropCompleted()
	{
		if (m_DroppableIngredient != null)
		{
			// The droppable object itself is destroyed later, when the next drop begins.
			m_DroppableIngredient.UnregisterObserver(this);
		}
		
		// With a maximum of 2, the drop that brings distinct fruits to 2 calls OnStepFinish
		// instead of returning to CHOOSING_INGREDIENT.
		if (MaxIngredientReached() == false)
		{
			UpdateToNextState();
		}
		else
		{
			OnStepFinish();
		}

	}
	
	protected virtual void TransitionToCutting()
	{
		HideNextButton();
		if (m_TrayController != null)
		{
			m_TrayController.CloseTray();
		}
		
		m_ItemPositionner.HideSingleItem(m_Bowl);
		m_ItemPositionner.DisplaySingleItem(m_CuttingBoard);
	}
	
	protected virtual void TransitionToBowl()
	{
		// The tool is disabled before the board is hidden and the bowl shown.
		m_CuttingTool.EnableAppliance(false);
		
		m_ItemPositionner.DisplaySingleItem(m_Bowl);
		m_ItemPositionner.HideSingleItem(m_CuttingBoard);
	}
	
	protected override void InitAppliance(ApplianceTool appliance)
	{
		// Only a CuttingTool is kept: it is parked at the tool anchor with touch off until a
		// slicing sequence receives it.
		if (appliance != null && appliance is CuttingTool)
		{
			m_CuttingTool = appliance as CuttingTool;
			m_CuttingTool.transform.parent = SceneSetup.m_ToolAnchor;
			m_CuttingTool.transform.localPosition = Vector3.zero;
			m_CuttingTool.m_TouchableObject.IsActive = false;
		}
		
		/// Show the pause panel
		if (PausePanelController.Instance.IsHidden()) PausePanelController.Instance.Show();
		
		// Re-enters StartCuttingSequence so that, with m_CuttingTool now set, slicing begins.
		StartCuttingSequence();
	}
	
	protected virtual SlicingSequence LoadCuttableIngredient(string ingredient)
	{
		return RecipeAssetsLoader.LoadAssetItem<SlicingSequence>(ingredient, CUTTABLE_PATH);
	}
	
	protected virtual DroppableIngredient LoadDroppable(string ingredient)
	{
		return RecipeAssetsLoader.LoadAssetItem<DroppableIngredient>(ingredient, m_RecipeStep.DroppablePath);
	}
	
	protected virtual void StartCuttingSequence()
	{
		if (m_CuttingTool == null)
		{
			// Loads a tool if not done
			if (m_RecipeStep.Appliances.Count >= 2)
			{
				LoadApplianceMenu();
			}
			else if (m_RecipeStep.Appliances.Count == 1)
			{
				InitAppliance(LoadApplianceTool(m_RecipeStep.Appliances[0]));
			}
		}
		else
		{
			// Observing the sequence lets SLICING_SUCCESSFUL advance to MOVE_TOOL_TO_ANCHOR.
			SendEvent(EVENT_ON_SLICING, null);
			// Registers to the slicing object;
			m_CuttingSequence.RegisterObserver(this);
			// Tool activation
			m_CuttingTool.gameObject.SetActive(true);
			// Launches the cutting activity
			m_CuttingSequence.SetTool(m_CuttingTool);
		}
	}

	protected virtual void MoveToolBackToAnchor()
	{
		// Launch an animation to move back the cutting tool
		m_CurrentAnimation = InterpolationAnimation.InterpolateObject(
			m_CuttingTool.gameObject,
			SceneSetup.m_ToolAnchor.position,
			m_CuttingTool.transform.eulerAngles,
			m_CuttingTool.transform.localScale, 
			WAITING_TIME_AFTER_CUTTING,
			InterpolationAnimation.EaseInOutType.Quad,
			OnToolBackToAnchor);
		// The target is the anchor's world position, so the interpolation runs in world space.
		m_CurrentAnimation._IsLocal = false;
		m_CurrentAnimation.StartAnimation();
	}

	protected virtual void OnToolBackToAnchor(GameObject cuttingTool)
	{
		// Re-parenting keeps the tool at the anchor for the next fruit; advancing moves to
		// TRANSITION_TO_BOWL.
		m_CuttingTool.transform.parent = SceneSetup.m_ToolAnchor;
		
		UpdateToNextState();
	}
	
	protected virtual void DropIngredientIntoBowl()
	{
		if (m_DroppableIngredient != null)
		{
			// The previous fruit's droppable is removed only when the next drop starts, so it
			// stays in the bowl until then.
			Destroy(m_DroppableIngredient.gameObject);
			m_DroppableIngredient = null;
		}
		
		if (string.IsNullOrEmpty(m_CurrentIngredient) == false)
		{
			SendEvent(EVENT_DROP_FRUIT, null);
			
			// Adding the Droppable component on top of the bowl
			m_DroppableIngredient = LoadDroppable(m_CurrentIngredient);
			m_DroppableIngredient.transform.parent = transform;
			// Spawned above the bowl at a y equal to the camera's orthographic size (half the view
			// height in world units), then dropped toward the bowl bottom.
			m_DroppableIngredient.transform.position = new Vector3(
				m_Bowl.transform.position.x,
				CameraManager.Instance.MainCamera.orthographicSize,
				m_Bowl.transform.position.z);
			m_DroppableIngredient.Init(m_Bowl.BowlContentController.GetBottomPosition(), m_Bowl.BowlContentController.GetBowlMinWidth());
			m_DroppableIngredient.RegisterObserver(this);
			m_DroppableIngredient.StartDropping();
			
			// Add the ingredient to the recipe manager
			RecipeManager.Instance.AddIngredientToRecipe(m_CurrentIngredient, 1f, BakingEnums.eIngredientUnit.UNIT);
			
			// Add the ingredient to the bowl's list
			m_Bowl.AddIngredient(m_CurrentIngredient, 1f, false);
			
			// Add the item to the current step for instructions' purpose
			m_RecipeStep.AddIngredientsForStep(m_CurrentIngredient, 1f, BakingEnums.eIngredientUnit.UNIT);
		}
	}
	
	protected virtual void StartChooseIngredientSequence()
	{
		if (m_TrayController != null)
		{
			m_TrayController.OpenTray();
		}
		
		// Next appears after at least one fruit, and only when the minimum is below the maximum or
		// there is no maximum: Min 1 with Max 3 shows it, while Min 3 with Max 3 never does.
		if (m_RecipeStep.AddedIngredients.Count > 0)
		{
			SendEvent(EVENT_ON_ITEM_ADDED, null);
			
			if (m_RecipeStep.MinNbIngredientsToAdd < m_RecipeStep.MaxNbIngredientsToAdd || m_RecipeStep.MaxNbIngredientsToAdd == -1)
				ShowNextButton();
		}
		else
		{
			HideNextButton();
		}
	}
	
	protected virtual void OnBowlDisplayed()
	{
		UpdateToNextState();
	}
	
	protected virtual void OnCuttingBoardHidden()
	{
		if (m_CuttingSequence != null)
		{
			m_CuttingSequence.UnregisterObserver(this);
			// DestroyImmediate removes the sliced fruit as soon as the board is hidden.
			DestroyImmediate(m_CuttingSequence.gameObject);
			m_CuttingSequence = null;
		}
	}
	
	protected virtual bool MaxIngredientReached()
	{
		// Counts distinct fruit names, because repeats of one fruit merge into one entry: with Max
		// 2, cutting a banana twice keeps Count at 1.
		return !(m_RecipeStep.MaxNbIngredientsToAdd == -1 || m_RecipeStep.AddedIngredients.Count < m_RecipeStep.MaxNbIngredientsToAdd);
	}
}
