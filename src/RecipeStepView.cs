using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generic base of every step view; T is the step model type. The life cycle of a step:
/// OnViewLoaded loads the current recipe step (LoadStep), its listeners and its tray
/// (OnStepViewLoaded); the opening sequence displays the registered items through
/// StepItemPositionner (OnItemDisplayStarted, OnDisplayCompleted); once opened, the step's first
/// appliance is loaded (InitAppliance) and the step starts (pause button, OnStepStarted). When the
/// step finishes, NEXT_STEP closes the view: the items hide (OnStepChanged, OnHideCompleted), the
/// recipe moves to its next step and FlowManager opens that step's view. Going to the previous
/// step and quitting from the pause popup follow the same path.
/// </summary>
public class RecipeStepView<T> : View where T : RecipeStep
{
    #region Enums
    public enum eStepState
    {
        NONE,
        LOADED,
        STARTED,
        GOING_TO_NEXT,
        GOING_TO_PREVIOUS,
        EXITING,
    }
    #endregion

    #region Constants
    /// <summary>
    /// Location given to the more-apps button, the store and telemetry from inside a recipe.
    /// </summary>
    protected const string MORE_APPS_LOCATION = "InGame";

    private const string ACTION_NEXT_STEP = "NEXT_STEP";
    private const string ACTION_PREVIOUS_STEP = "PREVIOUS_STEP";
    private const string ACTION_EXIT_RECIPE = "EXIT_RECIPE";
    private const string ACTION_PAUSE_POPUP = "GO_TO_PAUSE_POPUP";

    private const string RECIPE_STEP_KEY = "RECIPE_STEP";
    private const string STEP_NAVIGATION_KEY = "STEP_NAVIGATION_KEY";
    private const string NAVIGATION_PREVIOUS_STEP = "PREVIOUS_STEP";
    private const string NAVIGATION_QUIT_STEP = "QUIT_STEP";
    private const string FROM_KEY = "FROM";
    private const string FROM_FINAL = "FINAL";
    private const string FROM_RECIPE = "RECIPE";

    private const string PAUSE_PANEL_CONTAINER_NAME = "PausePanelContainer";

    /// <summary>
    /// Distance between two buttons of the appliance menu, along x under its anchor.
    /// </summary>
    private const float APPLIANCE_MENU_SPACING = 150f;
    #endregion

    #region Editor
    /// <summary>
    /// Hidden until the step shows it; pressing it finishes the step.
    /// </summary>
    public UIButton m_NextButton;

    /// <summary>
    /// Where the appliance menu's buttons are placed; the view itself when not set.
    /// </summary>
    public Transform m_ApplianceMenuAnchor;
    #endregion

    #region Members
    protected T m_RecipeStep;
    protected StepItemPositionner m_ItemPositionner;
    protected TrayController m_TrayController;
    protected eStepState m_StepState = eStepState.NONE;

    /// <summary>
    /// When true, the step's first appliance is loaded once the view is opened; otherwise the
    /// step starts at once and the view loads its tools itself.
    /// </summary>
    protected bool m_LoadApplianceOnViewOpened = true;

    private RecipeStepListener[] m_Listeners;
    private UIButton m_PauseButton;
    private List<ApplianceButton> m_ApplianceMenuButtons = new List<ApplianceButton>();

    private bool m_IsRecipeStepView;
    private bool m_IsDisplayCompleted;
    private bool m_IsHidingItems;
    private bool m_IsHideCompleted;
    private bool m_IsExitTriggered;
    private bool m_ExitRecipeWhenHidden;
    #endregion

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();

        FindItemPositionner();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_PauseButton != null)
        {
            m_PauseButton.UnregisterObserver(this);
            m_PauseButton = null;
        }

        DestroyApplianceMenu();
        m_Listeners = null;
    }

    /// <summary>
    /// A subclass may set EXITING itself (the recipe card's exit button); the recipe is then left
    /// for the main menu as soon as this view has the focus.
    /// </summary>
    protected virtual void Update()
    {
        if (m_StepState == eStepState.EXITING && HasFocus && !m_IsExitTriggered)
        {
            if (m_RecipeStep != null)
            {
                RecipeManager.Instance.ExitRecipe();
            }
            ExitToMainMenu(m_RecipeStep is FinalRecipeStep ? FROM_FINAL : FROM_RECIPE);
        }
    }
    #endregion

    #region View Life Cycle
    /// <summary>
    /// Loads the current recipe step when FlowManager opened this view for one; otherwise (a
    /// recipe card opened from the gallery) m_RecipeStep stays null and the view only opens. A
    /// view reached by going back resets its step before loading it.
    /// </summary>
    public override void OnViewLoaded(Dictionary<string, object> parameters)
    {
        base.OnViewLoaded(parameters);

        FindItemPositionner();
        m_IsRecipeStepView = m_Parameters.ContainsKey(RECIPE_STEP_KEY);

        HideNextButton();
        if (m_NextButton != null)
        {
            m_NextButton.RegisterObserver(this);
        }

        if (m_IsRecipeStepView && (m_Parameters.ContainsKey(STEP_NAVIGATION_KEY) && (m_Parameters[STEP_NAVIGATION_KEY] as string) == NAVIGATION_PREVIOUS_STEP))
        {
            m_RecipeStep = RecipeManager.Instance.GetCurrentRecipeStep() as T;
            if (m_RecipeStep != null)
            {
                Reset();
            }
        }

        LoadStep();

        if (m_RecipeStep != null)
        {
            m_StepState = eStepState.LOADED;
            LoadTray();
            OnStepViewLoaded(m_Parameters);
        }
    }

    /// <summary>
    /// The current recipe step as T, and the step's listeners on this view's object.
    /// </summary>
    public virtual void LoadStep()
    {
        m_RecipeStep = m_IsRecipeStepView ? RecipeManager.Instance.GetCurrentRecipeStep() as T : null;
        m_Listeners = GetComponents<RecipeStepListener>();
    }

    /// <summary>
    /// Displays every registered item; the view is opened when they are all in place.
    /// </summary>
    protected override void StartOpeningSequence()
    {
        if (m_RecipeStep == null)
        {
            base.StartOpeningSequence();
            return;
        }

        m_ItemPositionner.DisplayItems();
    }

    /// <summary>
    /// Loads the step's first appliance, whose InitAppliance starts the step, or starts the step
    /// at once when there is none to load.
    /// </summary>
    protected override void OnViewOpened()
    {
        base.OnViewOpened();

        if (m_RecipeStep == null || m_StepState != eStepState.LOADED)
        {
            return;
        }

        List<string> appliances = m_RecipeStep.Appliances;
        if (m_LoadApplianceOnViewOpened && appliances != null && appliances.Count > 0)
        {
            InitAppliance(LoadApplianceTool(appliances[0]));
        }
        else
        {
            StartStep();
        }
    }

    /// <summary>
    /// Handles what the pause popup closed with: going back a step or quitting the recipe.
    /// </summary>
    public override void GainFocus(Dictionary<string, object> parameters)
    {
        base.GainFocus(parameters);

        if (parameters == null || !parameters.ContainsKey(STEP_NAVIGATION_KEY))
        {
            return;
        }

        string navigation = parameters[STEP_NAVIGATION_KEY] as string;
        if (navigation == NAVIGATION_PREVIOUS_STEP)
        {
            GoToPreviousStep();
        }
        else if (navigation == NAVIGATION_QUIT_STEP)
        {
            QuitRecipe();
        }
    }

    /// <summary>
    /// Hides the step's items; OnHideCompleted finishes the closing. Asked again while hiding,
    /// it does nothing.
    /// </summary>
    protected override void StartClosingSequence()
    {
        if (m_IsHidingItems || State == eStateId.CLOSED)
        {
            return;
        }

        if (m_RecipeStep == null)
        {
            base.StartClosingSequence();
            return;
        }

        m_IsHidingItems = true;

        if (m_RecipeStep.CanShowMoreApps)
        {
            MoreAppsManager.Instance.HideMoreAppsButton();
        }

        OnStepChanged();

        // Going back hides the items that hide on previous; any other way out, the ones that hide
        // on next step.
        m_ItemPositionner.OnStepChange(m_StepState != eStepState.GOING_TO_PREVIOUS);
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if ((object)subject == (object)m_ItemPositionner && args is StepItemPositionner.eEvents)
        {
            switch ((StepItemPositionner.eEvents)args)
            {
                case StepItemPositionner.eEvents.ItemDisplayStarted:
                    OnItemDisplayStarted();
                    break;

                case StepItemPositionner.eEvents.ItemsDisplayed:
                    OnItemsDisplayed();
                    break;

                case StepItemPositionner.eEvents.ItemsHidden:
                    if (m_IsHidingItems && !m_IsHideCompleted)
                    {
                        m_IsHideCompleted = true;
                        OnHideCompleted();
                    }
                    break;
            }
        }
        else if (m_NextButton != null && (object)subject == (object)m_NextButton)
        {
            if (HasFocus && m_NextButton.IsFired(subject, args))
            {
                OnNextStep();
            }
        }
        else if (m_PauseButton != null && (object)subject == (object)m_PauseButton)
        {
            if (HasFocus && m_StepState == eStepState.STARTED && m_PauseButton.IsFired(subject, args))
            {
                FlowManager.Instance.TriggerAction(ACTION_PAUSE_POPUP, null, null);
            }
        }
        else if (subject is ApplianceButton && m_ApplianceMenuButtons.Contains((ApplianceButton)subject))
        {
            if (args is TouchableComponent.TouchableComponentState && (TouchableComponent.TouchableComponentState)args == TouchableComponent.TouchableComponentState.TAPPED)
            {
                OnApplianceChosen((ApplianceButton)subject);
            }
        }
    }
    #endregion

    #region Step Life Cycle
    /// <summary>
    /// Called after the step is loaded, with the view's parameters; subclasses register their
    /// items here.
    /// </summary>
    protected virtual void OnStepViewLoaded(Dictionary<string, object> parameters)
    {
    }

    /// <summary>
    /// Some items started sliding in.
    /// </summary>
    protected virtual void OnItemDisplayStarted()
    {
    }

    /// <summary>
    /// Every item is in place; the view opens right after.
    /// </summary>
    protected virtual void OnDisplayCompleted()
    {
    }

    /// <summary>
    /// The step is live: the player can act.
    /// </summary>
    protected virtual void OnStepStarted()
    {
    }

    /// <summary>
    /// The step is being left: the next button, the appliance menu and the tray go away before
    /// the items hide.
    /// </summary>
    protected virtual void OnStepChanged()
    {
        HideNextButton();
        DestroyApplianceMenu();

        if (m_TrayController != null)
        {
            m_TrayController.CloseTray();
        }
    }

    /// <summary>
    /// The items are hidden: the recipe moves to the next or previous step (or is left), then the
    /// view is closed and FlowManager opens what comes next. When there is no next step the
    /// recipe is over and the flow returns to the main menu.
    /// </summary>
    protected virtual void OnHideCompleted()
    {
        switch (m_StepState)
        {
            case eStepState.GOING_TO_NEXT:
                if (!MoveToNextRecipeStep())
                {
                    RecipeManager.Instance.ExitRecipe();
                    ExitToMainMenu(FROM_FINAL);
                }
                break;

            case eStepState.GOING_TO_PREVIOUS:
                MoveToPreviousRecipeStep();
                break;

            case eStepState.EXITING:
                if (m_ExitRecipeWhenHidden)
                {
                    RecipeManager.Instance.ExitRecipe();
                }
                break;
        }

        base.StartClosingSequence();
    }

    /// <summary>
    /// This step is being left for the previous one; subclasses undo what the player did in it.
    /// (The view of the step gone back to resets that step when it loads.)
    /// </summary>
    protected virtual void OnPreviousStep()
    {
        HideNextButton();
    }

    /// <summary>
    /// Puts the step back as it was before the player acted: the next button is hidden again.
    /// Subclasses undo their own changes.
    /// </summary>
    protected virtual void Reset()
    {
        HideNextButton();
    }

    /// <summary>
    /// The view's tray, a TrayController under its object.
    /// </summary>
    protected virtual void LoadTray()
    {
        if (m_TrayController == null)
        {
            m_TrayController = GetComponentInChildren<TrayController>();
        }
    }

    /// <summary>
    /// The appliance is ready: the step starts (once).
    /// </summary>
    protected virtual void InitAppliance(ApplianceTool appliance)
    {
        StartStep();
    }

    /// <summary>
    /// Shows the pause panel with its pause button, which opens the pause popup, or hides it.
    /// </summary>
    protected virtual void BeginPausePanelStep(bool showPauseButton)
    {
        if (showPauseButton)
        {
            PausePanelController.Instance.Show();
            ListenToPauseButton();
        }
        else
        {
            PausePanelController.Instance.Hide();
        }
    }

    /// <summary>
    /// Shows the item where and how it is displayed in this step and hands it to the positionner,
    /// which slides it in and out.
    /// </summary>
    protected void RegisterRecipeItem(RecipeItem item, Vector3 position, Vector3 scale, bool displayFromLeftSide = true, bool shouldMove = true)
    {
        if (item == null)
        {
            return;
        }

        item.DisplayPosition = position;
        item.DisplayScale = scale;
        item.DisplayFromLeftSide = displayFromLeftSide;
        item.ShouldMove = shouldMove;

        m_ItemPositionner.RegisterItem(item);
    }

    /// <summary>
    /// Sends a step event to every RecipeStepListener on this view's object.
    /// </summary>
    protected void SendEvent(string eventName, object parameter)
    {
        if (m_Listeners == null)
        {
            m_Listeners = GetComponents<RecipeStepListener>();
        }

        foreach (RecipeStepListener listener in m_Listeners)
        {
            if (listener != null)
            {
                listener.OnRecipeStepEvent<T>(this, m_RecipeStep, eventName, parameter);
            }
        }
    }

    protected void ShowNextButton()
    {
        if (m_NextButton != null)
        {
            m_NextButton.gameObject.SetActive(true);
        }
    }

    protected void HideNextButton()
    {
        if (m_NextButton != null)
        {
            m_NextButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The step is done: the flow goes on to the next step. Only the first call counts, and only
    /// while the step is loaded or running.
    /// </summary>
    protected void OnStepFinish()
    {
        if (!IsStepRunning())
        {
            return;
        }

        m_StepState = eStepState.GOING_TO_NEXT;
        HideNextButton();
        FlowManager.Instance.TriggerAction(ACTION_NEXT_STEP, null, null);
    }

    /// <summary>
    /// The player completed the step or pressed next.
    /// </summary>
    protected void OnNextStep()
    {
        OnStepFinish();
    }
    #endregion

    #region Appliances
    /// <summary>
    /// Lets the player choose the step's tool: one ApplianceButton per appliance of the step, in a
    /// row centred on the menu anchor. Tapping an unlocked one loads it; a locked one opens the
    /// store.
    /// </summary>
    protected void LoadApplianceMenu()
    {
        DestroyApplianceMenu();

        if (m_RecipeStep == null || m_RecipeStep.Appliances == null)
        {
            return;
        }

        List<string> appliances = m_RecipeStep.Appliances;
        Transform anchor = (m_ApplianceMenuAnchor != null) ? m_ApplianceMenuAnchor : transform;
        for (int i = 0; i < appliances.Count; ++i)
        {
            ApplianceButton applianceButton = RecipeAssetsLoader.LoadAssetItem<ApplianceButton>(appliances[i]);
            if (applianceButton == null)
            {
                continue;
            }

            if (string.IsNullOrEmpty(applianceButton.m_ApplianceName))
            {
                applianceButton.m_ApplianceName = appliances[i];
            }

            // Example: three buttons 150 apart sit at x -150, 0 and 150 under the anchor.
            applianceButton.transform.parent = anchor;
            applianceButton.transform.localPosition = new Vector3((i - (appliances.Count - 1) * 0.5f) * APPLIANCE_MENU_SPACING, 0f, 0f);
            applianceButton.SetSelected(false);
            applianceButton.RegisterObserver(this);

            m_ApplianceMenuButtons.Add(applianceButton);
        }
    }

    /// <summary>
    /// Loads an ApplianceTool prefab (Prefabs/GameScene/ApplianceTool/applianceName) under this
    /// view; its ItemID is the appliance name. Null when the prefab is missing.
    /// </summary>
    protected ApplianceTool LoadApplianceTool(string applianceName)
    {
        ApplianceTool applianceTool = RecipeAssetsLoader.LoadAssetItem<ApplianceTool>(applianceName);
        if (applianceTool != null)
        {
            applianceTool.ItemID = applianceName;
            applianceTool.transform.parent = transform;
        }

        return applianceTool;
    }

    private void OnApplianceChosen(ApplianceButton applianceButton)
    {
        string applianceName = applianceButton.m_ApplianceName;
        if (!LockableItem.IsItemUnlocked(applianceName))
        {
            GenericFunctions.Instance.OpenStore(MORE_APPS_LOCATION, applianceName);
            return;
        }

        DestroyApplianceMenu();
        InitAppliance(LoadApplianceTool(applianceName));
    }

    private void DestroyApplianceMenu()
    {
        foreach (ApplianceButton applianceButton in m_ApplianceMenuButtons)
        {
            if (applianceButton != null)
            {
                applianceButton.UnregisterObserver(this);
                Destroy(applianceButton.gameObject);
            }
        }

        m_ApplianceMenuButtons.Clear();
    }
    #endregion

    #region Voice Over
    /// <summary>
    /// Plays the step's own voice-over for a key (e.g. "TILT", "SLICE"): the VO path the recipe
    /// data gives the step under that key in its StepParameters. A step without it stays silent.
    /// </summary>
    public void PlayCustomVO(string voKey)
    {
        if (m_RecipeStep == null || m_RecipeStep.StepParameters == null || string.IsNullOrEmpty(voKey) || !m_RecipeStep.StepParameters.ContainsKey(voKey))
        {
            Debug.LogWarning("No custom VO " + voKey + " for this step");
            return;
        }

        string voPath = m_RecipeStep.StepParameters[voKey] as string;
        if (!string.IsNullOrEmpty(voPath))
        {
            VOController.Instance.PlayVO(new VOController.sVOInfo(voPath, string.Empty));
        }
    }
    #endregion

    #region Flow
    /// <summary>
    /// Starts the loaded step once: the pause panel and the more-apps button as the step allows,
    /// then OnStepStarted.
    /// </summary>
    private void StartStep()
    {
        if (m_RecipeStep == null || m_StepState != eStepState.LOADED)
        {
            return;
        }

        m_StepState = eStepState.STARTED;

        BeginPausePanelStep(m_RecipeStep.ShowPausePanel());
        if (m_RecipeStep.CanShowMoreApps)
        {
            MoreAppsManager.Instance.ShowMoreAppsButton(MORE_APPS_LOCATION);
        }

        OnStepStarted();
    }

    private void OnItemsDisplayed()
    {
        if (m_IsDisplayCompleted || m_IsHidingItems)
        {
            return;
        }

        m_IsDisplayCompleted = true;
        OnDisplayCompleted();
        base.StartOpeningSequence();
    }

    private void GoToPreviousStep()
    {
        if (!IsStepRunning())
        {
            return;
        }

        m_StepState = eStepState.GOING_TO_PREVIOUS;
        OnPreviousStep();
        FlowManager.Instance.TriggerAction(ACTION_PREVIOUS_STEP, null, null);
    }

    /// <summary>
    /// Home from the pause popup: the items hide, the recipe is left, then the main menu opens.
    /// </summary>
    private void QuitRecipe()
    {
        if (!IsStepRunning())
        {
            return;
        }

        m_StepState = eStepState.EXITING;
        m_ExitRecipeWhenHidden = true;
        ExitToMainMenu(FROM_RECIPE);
    }

    /// <summary>
    /// Asks once for the main menu, telling it where the player comes from, and hides the pause
    /// panel.
    /// </summary>
    private void ExitToMainMenu(string from)
    {
        if (m_IsExitTriggered)
        {
            return;
        }

        m_IsExitTriggered = true;

        if (!PausePanelController.IsInstanceNull)
        {
            PausePanelController.Instance.Hide();
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(FROM_KEY, from);
        FlowManager.Instance.TriggerAction(ACTION_EXIT_RECIPE, parameters, null);
    }

    private bool IsStepRunning()
    {
        return m_RecipeStep != null &&
            (m_StepState == eStepState.LOADED || m_StepState == eStepState.STARTED) &&
            State != eStateId.CLOSING && State != eStateId.CLOSED;
    }

    /// <summary>
    /// Observes the pause button, the button of the pause panel container.
    /// </summary>
    private void ListenToPauseButton()
    {
        if (m_PauseButton != null)
        {
            return;
        }

        GameObject container = GameObject.Find(PAUSE_PANEL_CONTAINER_NAME);
        if (container == null)
        {
            container = GameObject.Find(PAUSE_PANEL_CONTAINER_NAME + "(Clone)");
        }

        if (container != null)
        {
            m_PauseButton = container.GetComponentInChildren<UIButton>();
            if (m_PauseButton != null)
            {
                m_PauseButton.RegisterObserver(this);
            }
        }
    }

    /// <summary>
    /// The view's StepItemPositionner, added to its object when the prefab has none.
    /// </summary>
    private void FindItemPositionner()
    {
        if (m_ItemPositionner != null)
        {
            return;
        }

        m_ItemPositionner = GetComponentInChildren<StepItemPositionner>();
        if (m_ItemPositionner == null)
        {
            m_ItemPositionner = gameObject.AddComponent<StepItemPositionner>();
        }

        m_ItemPositionner.RegisterObserver(this);
    }
    #endregion

    #region RecipeManager navigation
    // RecipeManager navigation
    private bool MoveToNextRecipeStep()
    {
        return RecipeManager.Instance.GoToNextStep();
    }

    // RecipeManager navigation
    private bool MoveToPreviousRecipeStep()
    {
        return RecipeManager.Instance.GoToPreviousStep();
    }
    #endregion
}
