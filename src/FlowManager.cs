using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that turns flow actions into views. Views are prefabs at Prefabs/Views/ViewName,
/// instantiated on demand. One screen is open at a time, with popups stacked above it: a popup
/// takes the focus from the view below and gives it back when it closes. A new screen waits until
/// the current one has finished closing. The recipe-step actions open the view of the current
/// recipe step.
/// </summary>
public class FlowManager : MonoBehaviour
{
    #region Constants
    private const string VIEWS_PATH = "Prefabs/Views/";

    private const string ACTION_CLOSE = "CLOSE";

    /// <summary>
    /// Parameter given to a view opened for a recipe step; its value is the step.
    /// </summary>
    private const string RECIPE_STEP_KEY = "RECIPE_STEP";
    private const string STEP_NAVIGATION_KEY = "STEP_NAVIGATION_KEY";
    private const string PREVIOUS_STEP = "PREVIOUS_STEP";
    #endregion

    #region Action Table
    /// <summary>
    /// What an action opens: a screen or a popup, by view name, or (no view name) the view of the
    /// current recipe step; with parameters added when the caller gives none under their keys.
    /// </summary>
    private class FlowAction
    {
        public readonly string m_ViewName;
        public readonly bool m_IsPopup;
        public readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public FlowAction(string viewName, bool isPopup, params string[] keysAndValues)
        {
            m_ViewName = viewName;
            m_IsPopup = isPopup;
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                m_Parameters.Add(keysAndValues[i], keysAndValues[i + 1]);
            }
        }

        public bool IsRecipeStep
        {
            get { return m_ViewName == null; }
        }
    }

    /// <summary>
    /// Every action the game triggers, except CLOSE, which closes the top popup.
    /// </summary>
    private static readonly Dictionary<string, FlowAction> ACTIONS = new Dictionary<string, FlowAction>()
    {
        { "GO_TO_MAIN_MENU",            new FlowAction("MainMenuView", false) },
        { "EXIT_RECIPE",                new FlowAction("MainMenuView", false) },
        { "START_RECIPE",               new FlowAction(null, false) },
        { "NEXT_STEP",                  new FlowAction(null, false) },
        { "PREVIOUS_STEP",              new FlowAction(null, false, STEP_NAVIGATION_KEY, PREVIOUS_STEP) },
        { "GO_TO_PAUSE_POPUP",          new FlowAction("PausePopupView", true) },
        { "GO_TO_KIDGALLERY",           new FlowAction("CustomGalleryView", true, "GalleryVersionKey", "KidGalleryVersion", "TITLE_LOCALIZED_KEY", "KIDS_GALLERY_TITLE") },
        { "OPEN_GALLERY_ITEM",          new FlowAction("CustomFinalStepView", true) },
        { "GO_TO_PARENT_PAGE",          new FlowAction("CustomParentPageView", true) },
        { "GO_TO_PHOTO_LIBRARY_POPUP",  new FlowAction("PhotoLibraryPopupView", true) },
        { "GO_TO_GALLERY",              new FlowAction("CustomGalleryView", true, "TITLE_LOCALIZED_KEY", "GALLERY_TITLE") },
        { "GO_TO_SETTINGS",             new FlowAction("CustomSettingsView", true) },
    };
    #endregion

    #region Members
    /// <summary>
    /// Open views, the screen first and the top popup last.
    /// </summary>
    private List<View> m_OpenViews = new List<View>();

    /// <summary>
    /// The screen to open once the current screen has closed.
    /// </summary>
    private FlowAction m_PendingScreen;
    private Dictionary<string, object> m_PendingParameters;
    #endregion

    #region Singleton Setup
    private static FlowManager m_Instance = null;

    /// <summary>
    /// Reuses a GameObject named FlowManager and its component, or creates whichever is missing.
    /// </summary>
    public static FlowManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("FlowManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("FlowManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<FlowManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<FlowManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// The top view is offered the action first (OnTriggerAction). An action of the table is then
    /// carried out whatever the view answered; any other action is the views' own, and is logged
    /// when the top view did not handle it. Each view gets its own copy of the parameters. The
    /// last argument is not used by this flow.
    /// </summary>
    public void TriggerAction(string action, Dictionary<string, object> parameters, object extra)
    {
        Dictionary<string, object> actionParameters = (parameters != null) ? new Dictionary<string, object>(parameters) : new Dictionary<string, object>();

        View topView = GetTopView();
        bool isHandled = (topView != null) && topView.State != View.eStateId.CLOSED && topView.OnTriggerAction(action, actionParameters);

        if (action == ACTION_CLOSE)
        {
            CloseTopPopup();
            return;
        }

        FlowAction flowAction;
        if (!ACTIONS.TryGetValue(action, out flowAction))
        {
            if (!isHandled)
            {
                Debug.LogWarning("Flow action not handled: " + action);
            }
            return;
        }

        foreach (KeyValuePair<string, object> parameter in flowAction.m_Parameters)
        {
            if (!actionParameters.ContainsKey(parameter.Key))
            {
                actionParameters.Add(parameter.Key, parameter.Value);
            }
        }

        if (flowAction.m_IsPopup)
        {
            OpenPopup(flowAction.m_ViewName, actionParameters);
        }
        else
        {
            ChangeScreen(flowAction, actionParameters);
        }
    }

    /// <summary>
    /// Called by a view that finished closing: it is destroyed, and the flow carries on. After the
    /// screen, the waiting screen opens; after the top popup, the view below gains the focus with
    /// the popup's parameters.
    /// </summary>
    internal void OnViewClosed(View view, Dictionary<string, object> parameters)
    {
        int index = m_OpenViews.IndexOf(view);
        bool wasTopView = (index >= 0) && (index == m_OpenViews.Count - 1);
        if (index >= 0)
        {
            m_OpenViews.RemoveAt(index);
        }

        if (view != null)
        {
            Destroy(view.gameObject);
        }

        if (index == 0)
        {
            if (m_PendingScreen != null)
            {
                OpenPendingScreen();
            }
        }
        else if (wasTopView)
        {
            View topView = GetTopView();
            if (topView != null)
            {
                topView.GainFocus((parameters != null) ? parameters : new Dictionary<string, object>());
            }
        }
    }
    #endregion

    #region Screens and Popups
    /// <summary>
    /// Popups are closed at once. The new screen waits for the current one to close; a screen
    /// asked for while the current one is already closing replaces the one that was waiting.
    /// </summary>
    private void ChangeScreen(FlowAction flowAction, Dictionary<string, object> parameters)
    {
        RemovePopups();

        m_PendingScreen = flowAction;
        m_PendingParameters = parameters;

        View screen = GetTopView();
        if (screen == null)
        {
            OpenPendingScreen();
        }
        else if (screen.State != View.eStateId.CLOSING && screen.State != View.eStateId.CLOSED)
        {
            screen.CloseView(parameters);
        }
    }

    private void OpenPendingScreen()
    {
        FlowAction flowAction = m_PendingScreen;
        Dictionary<string, object> parameters = m_PendingParameters;
        m_PendingScreen = null;
        m_PendingParameters = null;

        string viewName = flowAction.m_ViewName;
        if (flowAction.IsRecipeStep)
        {
            RecipeStep recipeStep = RecipeManager.Instance.GetCurrentRecipeStep();
            viewName = (recipeStep != null) ? GetStepViewName(recipeStep.GetType()) : null;
            if (viewName == null)
            {
                Debug.LogError("No step view for the current recipe step " + (recipeStep != null ? recipeStep.GetType().Name : "(none)"));
                return;
            }

            parameters[RECIPE_STEP_KEY] = recipeStep;
        }

        OpenView(viewName, parameters);
    }

    /// <summary>
    /// A popup already on top with the same view is not opened a second time, nor any popup while a
    /// new screen waits to open.
    /// </summary>
    private void OpenPopup(string viewName, Dictionary<string, object> parameters)
    {
        if (m_PendingScreen != null)
        {
            return;
        }

        View topView = GetTopView();
        if (topView != null)
        {
            if (topView.name == viewName && topView.State != View.eStateId.CLOSING && topView.State != View.eStateId.CLOSED)
            {
                return;
            }

            topView.LoseFocus();
        }

        OpenView(viewName, parameters);
    }

    private void CloseTopPopup()
    {
        PruneDestroyedViews();
        if (m_OpenViews.Count < 2)
        {
            return;
        }

        m_OpenViews[m_OpenViews.Count - 1].CloseImmediately();
    }

    /// <summary>
    /// Closes every popup without giving focus to the views below, which are being replaced.
    /// </summary>
    private void RemovePopups()
    {
        PruneDestroyedViews();
        while (m_OpenViews.Count > 1)
        {
            View popup = m_OpenViews[m_OpenViews.Count - 1];
            m_OpenViews.RemoveAt(m_OpenViews.Count - 1);
            popup.CloseImmediately();
        }
    }

    private View OpenView(string viewName, Dictionary<string, object> parameters)
    {
        GameObject prefab = Resources.Load(VIEWS_PATH + viewName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("View prefab doesn't exist in this path " + VIEWS_PATH + viewName);
            return null;
        }

        GameObject viewObject = Instantiate(prefab) as GameObject;
        viewObject.name = viewName;

        View view = viewObject.GetComponent<View>();
        if (view == null)
        {
            Debug.LogError("View prefab has no View component: " + VIEWS_PATH + viewName);
            Destroy(viewObject);
            return null;
        }

        m_OpenViews.Add(view);
        StartCoroutine(LoadView(view, parameters));

        return view;
    }

    /// <summary>
    /// A view is loaded once its Start has run: views hide parts in Start that loading shows.
    /// </summary>
    private System.Collections.IEnumerator LoadView(View view, Dictionary<string, object> parameters)
    {
        yield return null;
        if (view != null)
        {
            view.OnViewLoaded(parameters);
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// The step's class name with RecipeStep replaced by StepView, walking up the step's base
    /// classes until such a view class exists (generic or not). Example: CustomFinalRecipeStep
    /// gives CustomFinalStepView; a step class without a view of its own takes its base's.
    /// </summary>
    private static string GetStepViewName(Type stepType)
    {
        for (Type type = stepType; type != null && typeof(RecipeStep).IsAssignableFrom(type); type = type.BaseType)
        {
            string viewName = type.Name.Replace("RecipeStep", "StepView");
            if (Type.GetType(viewName) != null || Type.GetType(viewName + "`1") != null)
            {
                return viewName;
            }
        }

        return null;
    }

    private View GetTopView()
    {
        PruneDestroyedViews();
        return (m_OpenViews.Count > 0) ? m_OpenViews[m_OpenViews.Count - 1] : null;
    }

    /// <summary>
    /// Drops views destroyed by something else than the flow (e.g. a scene reset).
    /// </summary>
    private void PruneDestroyedViews()
    {
        m_OpenViews.RemoveAll(delegate (View view) { return view == null; });
    }
    #endregion
}
