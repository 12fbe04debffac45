/*
 * Runs a cutting step as a loop of states. A pick from the tray loads the fruit's slicing
 * sequence, and the board comes in. The knife slices and returns to its anchor, then the bowl
 * comes in and the fruit's droppable falls into it. UpdateToNextState moves the loop forward; it
 * is called from OnNotify when the board or bowl is displayed or when the slicing sequence or
 * droppable reports, from the knife's return animation, and from the pick itself. The knife is
 * loaded the first time cutting starts, after which InitAppliance re-enters StartCuttingSequence.
 */
using UnityEngine;

public class IngredientCuttingStepView : IngredientCuttingStepView<IngredientCuttingRecipeStep>
{
    
}

/// <summary>
/// Cutting step, as FruitPopIngredientCuttingStepView for its own step class: a fruit picked from
/// the tray comes onto the board, the knife slices it and goes back, the bowl comes in and the
/// pieces drop into it. The tray then opens again until the step's maximum of fruits is reached;
/// the next button shows once the minimum is.
/// </summary>
public class IngredientCuttingStepView<T> : RecipeStepView<T>, ITrayListener where T : IngredientCuttingRecipeStep
{
	/// <summary>
	/// UpdateToNextState steps to the next value, so the order of these members is the order of the
	/// flow.
	/// </summary>
	public enum eCuttingIngredientState
	{
		NONE,
		CHOOSING_INGREDIENT,
		TRANSITION_TO_CUTTING,
		CUTTING,
		MOVE_TOOL_TO_ANCHOR,
		TRANSITION_TO_BOWL,
		DROPPING,
	}

	protected const string CUTTABLE_PATH = "IngredientObject/Cuttable";
	/// <summary>
	/// Used as the duration of the knife's move back to its anchor.
	/// </summary>
	protected const float WAITING_TIME_AFTER_CUTTING = 0.50f;

	public const string EVENT_ON_ITEM_ADDED = "ON_ITEM_ADDED";
	public const string EVENT_ON_SLICING = "ON_SLICING";
	public const string EVENT_INGREDIENT_SELECTED = "INGREDIENT_SELECTED";
	public const string EVENT_DROP_FRUIT = "FRUIT_DROPPED";

	/// <summary>
	/// Only the entry at the step's SceneSetupIndex is active and used.
	/// </summary>
	public IngredientCuttingSceneSetup[] m_SceneSetups;

	protected CuttingTool m_CuttingTool;
	protected RecipeItem m_CuttingBoard;
	protected SlicingSequence m_CuttingSequence;
	protected Bowl m_Bowl;
	protected DroppableIngredient m_DroppableIngredient;
	protected eCuttingIngredientState m_CurrentState = eCuttingIngredientState.NONE;
	protected string m_CurrentIngredient = string.Empty;

	protected IngredientCuttingSceneSetup SceneSetup
	{
		// An index at or beyond the array length throws here.
		get { return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null; }
	}

	/// <summary>
	/// Pieces dropped into the bowl during the step.
	/// </summary>
	protected int FruitCount
	{
		get
		{
			float count = 0f;
			foreach (float quantity in m_RecipeStep.AddedItems.Values)
			{
				count += quantity;
			}
			// Quantities are summed as floats and truncated; each drop adds 1, so three drops give
			// 3.
			return (int)count;
		}
	}

	#region ITrayListener
	public virtual void OnItemTouchTap(ItemContainer itemContainer)
	{
		// Tapping and dropping start the same pick; dragging does nothing.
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

	#region RecipeStepView
	public override void LoadStep()
	{
		base.LoadStep();

		if (m_RecipeStep != null)
		{
			for (int i = 0; i < m_SceneSetups.Length; ++i)
			{
				m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex);
			}

			// The bowl is observed so that its DISPLAYED state can move TRANSITION_TO_BOWL on to
			// DROPPING.
			m_Bowl = RecipeManager.Instance.BowlsInRecipe[m_RecipeStep.RecipeStepBowl(string.Empty)] as Bowl;
			m_Bowl.RegisterObserver(this);
			m_ItemPositionner.HideSingleItem(m_Bowl);
			m_CuttingBoard = SceneSetup.m_CuttingBoard;
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		// The casts to object make this a reference comparison rather than UnityEngine.Object's
		// overloaded ==. A DISPLAYED board advances the state, so TRANSITION_TO_CUTTING moves on
		// to CUTTING.
		if (m_CuttingBoard != null && (object)subject == (object)m_CuttingBoard && args is RecipeItem.eItemState)
		{
			if ((RecipeItem.eItemState)args == RecipeItem.eItemState.DISPLAYED)
			{
				UpdateToNextState();
			}
			else if (m_CuttingSequence != null)
			{
				// The board left with the sliced fruit on it.
				m_CuttingSequence.UnregisterObserver(this);
				DestroyImmediate(m_CuttingSequence.gameObject);
				m_CuttingSequence = null;
			}
		}
		else if (subject is SlicingSequence && args is SlicingSequence.eSlicingEvent)
		{
			// Each slicing event advances one state, taking CUTTING to MOVE_TOOL_TO_ANCHOR.
			UpdateToNextState();
		}
		else if (subject is Bowl && args is RecipeItem.eItemState)
		{
			// Bowl display notices in any other state are ignored.
			if ((RecipeItem.eItemState)args == RecipeItem.eItemState.DISPLAYED && m_CurrentState == eCuttingIngredientState.TRANSITION_TO_BOWL)
			{
				UpdateToNextState();
			}
		}
		else if (subject is DroppableIngredient)
		{
			m_DroppableIngredient.UnregisterObserver(this);
			// The fruit was added to the step when it started dropping. With a maximum of 3, the
			// third drop gives FruitCount 3 and the step finishes; otherwise DROPPING wraps to
			// CHOOSING_INGREDIENT.
			if (m_RecipeStep.MaxNbIngredientsToAdd == -1 || FruitCount < m_RecipeStep.MaxNbIngredientsToAdd)
			{
				UpdateToNextState();
			}
			else
			{
				OnStepFinish();
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (m_Bowl != null)
		{
			m_Bowl.UnregisterObserver(this);
		}
	}

	protected override void StartOpeningSequence()
	{
		// The bowl is registered before the base sequence runs and the board after it, and the
		// board is observed from then on.
		RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, true);
		base.StartOpeningSequence();
		RegisterRecipeItem(m_CuttingBoard, SceneSetup.m_CuttingBoardAnchor.position, SceneSetup.m_CuttingBoardAnchor.localScale, false, true);
		m_CuttingBoard.RegisterObserver(this);
	}

	/// <summary>
	/// The knife is loaded once a fruit is on the board.
	/// </summary>
	protected override void OnViewOpened()
	{
		m_LoadApplianceOnViewOpened = false;
		base.OnViewOpened();
	}

	protected override void OnStepStarted()
	{
		base.OnStepStarted();
		// From NONE this enters CHOOSING_INGREDIENT, which opens the tray.
		UpdateToNextState();
	}

	protected override void LoadTray()
	{
		base.LoadTray();

		if (m_TrayController != null)
		{
			m_TrayController.TrayListener = this;
		}
	}

	protected override void InitAppliance(ApplianceTool appliance)
	{
		if (appliance is CuttingTool)
		{
			m_CuttingTool = (CuttingTool)appliance;
			m_CuttingTool.transform.parent = SceneSetup.m_ToolAnchor;
			m_CuttingTool.transform.localPosition = Vector3.zero;
			// The knife sits at the tool anchor with its own touch input off.
			m_CuttingTool.m_TouchableObject.IsActive = false;
		}

		if (PausePanelController.Instance.IsHidden())
		{
			PausePanelController.Instance.Show();
		}
		// When the appliance was a CuttingTool, m_CuttingTool is now set, so this call starts the
		// slicing.
		StartCuttingSequence();
	}
	#endregion

	#region States
	/// <summary>
	/// NONE, CHOOSING_INGREDIENT, TRANSITION_TO_CUTTING, CUTTING, MOVE_TOOL_TO_ANCHOR,
	/// TRANSITION_TO_BOWL, DROPPING, then back to CHOOSING_INGREDIENT for the next fruit.
	/// </summary>
	protected virtual void UpdateToNextState()
	{
		// NONE + 1 is CHOOSING_INGREDIENT, and DROPPING wraps back to it for the next fruit.
		m_CurrentState = m_CurrentState == eCuttingIngredientState.DROPPING ? eCuttingIngredientState.CHOOSING_INGREDIENT : m_CurrentState + 1;

		switch (m_CurrentState)
		{
			case eCuttingIngredientState.CHOOSING_INGREDIENT:
				StartChooseIngredientSequence();
				break;
			case eCuttingIngredientState.TRANSITION_TO_CUTTING:
				// The board's DISPLAYED notice then moves the state on to CUTTING.
				HideNextButton();
				m_ItemPositionner.HideSingleItem(m_Bowl);
				m_ItemPositionner.DisplaySingleItem(m_CuttingBoard);
				break;
			case eCuttingIngredientState.CUTTING:
				StartCuttingSequence();
				break;
			case eCuttingIngredientState.MOVE_TOOL_TO_ANCHOR:
				InterpolationAnimation animation = InterpolationAnimation.InterpolateObject(m_CuttingTool.gameObject, SceneSetup.m_ToolAnchor.position,
					m_CuttingTool.transform.eulerAngles, m_CuttingTool.transform.localScale, WAITING_TIME_AFTER_CUTTING, InterpolationAnimation.EaseInOutType.Quad, OnToolBackToAnchor);
				// The knife moves in world space to the anchor over WAITING_TIME_AFTER_CUTTING,
				// and OnToolBackToAnchor advances the state when it arrives.
				animation._IsLocal = false;
				animation.StartAnimation();
				break;
			case eCuttingIngredientState.TRANSITION_TO_BOWL:
				m_CuttingTool.EnableAppliance(false);
				m_ItemPositionner.DisplaySingleItem(m_Bowl);
				// The bowl's DISPLAYED notice then moves the state on to DROPPING.
				m_ItemPositionner.HideSingleItem(m_CuttingBoard);
				break;
			case eCuttingIngredientState.DROPPING:
				DropIngredientIntoBowl();
				break;
		}
	}

	protected virtual void StartChooseIngredientSequence()
	{
		if (m_TrayController != null)
		{
			m_TrayController.OpenTray();
		}

		if (FruitCount > 0)
		{
			// ON_ITEM_ADDED is sent only once at least one fruit has been dropped.
			SendEvent(EVENT_ON_ITEM_ADDED, null);
		}

		// With a minimum of 2, the button shows after the second fruit, not the first.
		if (FruitCount > 0 && FruitCount >= m_RecipeStep.MinNbIngredientsToAdd)
		{
			ShowNextButton();
		}
	}

	/// <summary>
	/// The picked fruit is placed on the ingredient anchor, at its own offset, and the board comes in.
	/// </summary>
	protected virtual void CreateCuttableIngredient(string ingredient)
	{
		m_CurrentIngredient = ingredient;
		m_CuttingSequence = RecipeAssetsLoader.LoadAssetItem<SlicingSequence>(ingredient, CUTTABLE_PATH);
		m_CuttingSequence.transform.parent = SceneSetup.m_IngredientAnchor;
		m_CuttingSequence.transform.localPosition = m_CuttingSequence.m_PositionOffset;

		if (m_TrayController != null)
		{
			m_TrayController.CloseTray();
		}
		// Advances from CHOOSING_INGREDIENT to TRANSITION_TO_CUTTING before the selection event
		// goes out.
		UpdateToNextState();
		SendEvent(EVENT_INGREDIENT_SELECTED, m_CurrentIngredient);
	}

	/// <summary>
	/// Without a knife yet, it is loaded (the appliance menu when there is a choice); with it, the
	/// slicing starts.
	/// </summary>
	protected virtual void StartCuttingSequence()
	{
		if (m_CuttingTool == null)
		{
			// With no appliances listed, nothing is loaded and the state stays at CUTTING.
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
			SendEvent(EVENT_ON_SLICING, null);
			// Observing the sequence lets its slicing events advance the state.
			m_CuttingSequence.RegisterObserver(this);
			m_CuttingTool.gameObject.SetActive(true);
			m_CuttingSequence.SetTool(m_CuttingTool);
		}
	}

	protected virtual void OnToolBackToAnchor(GameObject cuttingTool)
	{
		m_CuttingTool.transform.parent = SceneSetup.m_ToolAnchor;
		UpdateToNextState();
	}

	/// <summary>
	/// The pieces fall from the top of the screen into the bowl; the fruit goes into the bowl, the
	/// recipe and the step.
	/// </summary>
	protected virtual void DropIngredientIntoBowl()
	{
		if (m_DroppableIngredient != null)
		{
			// Only one droppable exists at a time, so the previous fruit's droppable is destroyed.
			Destroy(m_DroppableIngredient.gameObject);
		}

		SendEvent(EVENT_DROP_FRUIT, null);

		m_DroppableIngredient = RecipeAssetsLoader.LoadAssetItem<DroppableIngredient>(m_CurrentIngredient, m_RecipeStep.DroppablePath);
		m_DroppableIngredient.transform.parent = transform;
		m_DroppableIngredient.transform.position = new Vector3(m_Bowl.transform.position.x, CameraManager.Instance.MainCamera.orthographicSize, m_Bowl.transform.position.z);
		// Init takes the bowl's bottom position and minimum width for the fall length and the
		// stream width.
		m_DroppableIngredient.Init(m_Bowl.BowlContentController.GetBottomPosition(), m_Bowl.BowlContentController.GetBowlMinWidth());
		// Observed so its completion reaches OnNotify, which chooses between another fruit and
		// OnStepFinish.
		m_DroppableIngredient.RegisterObserver(this);
		m_DroppableIngredient.StartDropping();

		RecipeManager.Instance.AddIngredientToRecipe(m_CurrentIngredient, 1f, BakingEnums.eIngredientUnit.UNIT);
		m_Bowl.AddIngredient(m_CurrentIngredient, 1f, false);
		// This step add raises FruitCount before the drop completes.
		m_RecipeStep.AddIngredientsForStep(m_CurrentIngredient, 1f, BakingEnums.eIngredientUnit.UNIT);
	}
	#endregion
}
