using System;
using System.Collections.Generic;
using UnityEngine;

/// Generic base of every *StepView. T is the step model type.
public class RecipeStepView<T> : View where T : RecipeStep
{
    public enum eStepState
    {
        GOING_TO_PREVIOUS,
        EXITING,
    }

    /// Value unknown (MainMenuView declares its own = "MainMenu").
    protected const string MORE_APPS_LOCATION = "";

    protected T m_RecipeStep;
    protected StepItemPositionner m_ItemPositionner;
    protected TrayController m_TrayController;
    protected eStepState m_StepState;
    protected bool m_LoadApplianceOnViewOpened;

    public virtual void LoadStep() { }
    protected virtual void Update() { }
    protected virtual void Reset() { }
    protected virtual void OnStepViewLoaded(Dictionary<string, object> parameters) { }
    protected virtual void OnStepStarted() { }
    protected virtual void OnItemDisplayStarted() { }
    protected virtual void OnDisplayCompleted() { }
    protected virtual void OnHideCompleted() { }
    protected virtual void OnPreviousStep() { }
    protected virtual void OnStepChanged() { }
    protected virtual void LoadTray() { }
    protected virtual void InitAppliance(ApplianceTool appliance) { }
    protected virtual void BeginPausePanelStep(bool showPauseButton) { }

    protected void RegisterRecipeItem(RecipeItem item, Vector3 position, Vector3 scale, bool displayFromLeftSide = true, bool shouldMove = true) { }
    protected void SendEvent(string eventName, object parameter) { }
    protected void ShowNextButton() { }
    protected void HideNextButton() { }
    protected void OnStepFinish() { }
    protected void OnNextStep() { }
    protected void LoadApplianceMenu() { }
    protected ApplianceTool LoadApplianceTool(string applianceName) { throw new NotImplementedException(); }
    public void PlayCustomVO(string voKey) { }
}
