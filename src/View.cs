using System;
using System.Collections.Generic;
using UnityEngine;

/// Screen/popup controller driven by FlowManager.
public class View : SubjectObserver
{
    public enum eStateId
    {
        OPENED,
        CLOSED,
    }

    protected Dictionary<string, object> m_Parameters;
    protected List<ViewComponent> m_ViewComponents;
    /// Iterated as `foreach (Subject subject in m_SubjectsList)` (FinalStepView); placement in View is a guess.
    protected List<Subject> m_SubjectsList;

    public eStateId State { get { throw new NotImplementedException(); } }

    protected virtual void Awake() { }
    public virtual void OnViewLoaded(Dictionary<string, object> parameters) { }
    protected virtual void OnViewOpened() { }
    public virtual void GainFocus(Dictionary<string, object> parameters) { }
    protected virtual void OnFocusLost() { }
    public virtual void CloseView(Dictionary<string, object> parameters) { }
    protected virtual void StartOpeningSequence() { }
    protected virtual void StartClosingSequence() { }
    protected virtual void StartFocusLosingSequence() { }
    public virtual bool OnTriggerAction(string action, Dictionary<string, object> parameters) { throw new NotImplementedException(); }
    protected void OnViewClosed() { }
}
