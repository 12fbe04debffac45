using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen or popup, instantiated from its prefab and driven by FlowManager. Life cycle:
/// OnViewLoaded (parameters kept in m_Parameters), then on the next frame StartOpeningSequence,
/// which ends in OnViewOpened; GainFocus and StartFocusLosingSequence / OnFocusLost while popups
/// come and go above it; CloseView, StartClosingSequence, and OnViewClosed, which hands the view
/// back to FlowManager to be destroyed. The view observes every subject (buttons, panels) under
/// its object.
/// </summary>
public class View : SubjectObserver
{
    public enum eStateId
    {
        OPENING,
        OPENED,
        FOCUS_LOST,
        CLOSING,
        CLOSED,
    }

    #region Constants
    private const string ACTION_CLOSE = "CLOSE";
    #endregion

    #region Editor
    /// <summary>
    /// Optional back/close button; pressing it closes the view when it is the top popup.
    /// </summary>
    public UIButton m_CloseButton;
    #endregion

    #region Members
    protected Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
    protected List<ViewComponent> m_ViewComponents = new List<ViewComponent>();
    protected List<Subject> m_SubjectsList = new List<Subject>();

    private eStateId m_State = eStateId.OPENING;
    private bool m_HasFocus;
    private bool m_IsOpeningStarted;
    private bool m_IsOpened;
    #endregion

    #region Properties
    public eStateId State
    {
        get { return m_State; }
    }

    /// <summary>
    /// True while no popup is above this view and it is not closing.
    /// </summary>
    protected bool HasFocus
    {
        get { return m_HasFocus; }
    }
    #endregion

    #region MonoBehaviour
    protected virtual void Awake()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        foreach (Subject subject in m_SubjectsList)
        {
            if (subject != null)
            {
                subject.UnregisterObserver(this);
            }
        }
    }
    #endregion

    #region Life Cycle
    /// <summary>
    /// Keeps the parameters, starts observing the view's subjects and opens the view on the next
    /// frame, so a subclass finishes its own loading first.
    /// </summary>
    public virtual void OnViewLoaded(Dictionary<string, object> parameters)
    {
        m_Parameters = (parameters != null) ? parameters : new Dictionary<string, object>();
        m_HasFocus = true;

        CollectViewParts();

        StartCoroutine(OpenOnNextFrame());
    }

    protected virtual void StartOpeningSequence()
    {
        OnViewOpened();
    }

    protected virtual void OnViewOpened()
    {
        if (m_State == eStateId.CLOSING || m_State == eStateId.CLOSED)
        {
            return;
        }

        m_IsOpened = true;
        m_State = m_HasFocus ? eStateId.OPENED : eStateId.FOCUS_LOST;
        Debug.Log("View opened: " + name);
    }

    /// <summary>
    /// The popup above this view closed; parameters are the ones it closed with.
    /// </summary>
    public virtual void GainFocus(Dictionary<string, object> parameters)
    {
        if (m_State == eStateId.CLOSING || m_State == eStateId.CLOSED)
        {
            return;
        }

        m_HasFocus = true;
        if (m_State == eStateId.FOCUS_LOST)
        {
            m_State = m_IsOpened ? eStateId.OPENED : eStateId.OPENING;
        }
    }

    protected virtual void StartFocusLosingSequence()
    {
        OnFocusLost();
    }

    protected virtual void OnFocusLost()
    {
        if (m_State == eStateId.OPENED)
        {
            m_State = eStateId.FOCUS_LOST;
        }
    }

    /// <summary>
    /// Starts closing once; the parameters are added to the view's own. The view is closed when
    /// its closing sequence reaches OnViewClosed.
    /// </summary>
    public virtual void CloseView(Dictionary<string, object> parameters)
    {
        if (m_State == eStateId.CLOSING || m_State == eStateId.CLOSED)
        {
            return;
        }

        if (parameters != null)
        {
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                m_Parameters[parameter.Key] = parameter.Value;
            }
        }

        m_State = eStateId.CLOSING;
        m_HasFocus = false;
        StartClosingSequence();
    }

    /// <summary>
    /// The view's parts leave at once and the view is closed.
    /// </summary>
    protected virtual void StartClosingSequence()
    {
        CloseViewComponents();
        OnViewClosed();
    }

    /// <summary>
    /// Marks the view closed and hands it back to FlowManager, which destroys it and carries on
    /// with the flow.
    /// </summary>
    protected void OnViewClosed()
    {
        if (m_State == eStateId.CLOSED)
        {
            return;
        }

        m_State = eStateId.CLOSED;
        m_HasFocus = false;
        Debug.Log("View closed: " + name);

        FlowManager.Instance.OnViewClosed(this, m_Parameters);
    }

    /// <summary>
    /// Actions are offered to the top view before FlowManager carries them out. Returns whether
    /// the view handled the action; none here.
    /// </summary>
    public virtual bool OnTriggerAction(string action, Dictionary<string, object> parameters)
    {
        return false;
    }
    #endregion

    #region Flow
    /// <summary>
    /// A popup opened above this view.
    /// </summary>
    internal void LoseFocus()
    {
        if (!m_HasFocus)
        {
            return;
        }

        m_HasFocus = false;
        StartFocusLosingSequence();
    }

    /// <summary>
    /// Closes without the view's own closing sequence: a popup that is done (CLOSE), or one
    /// removed by a change of screen.
    /// </summary>
    internal void CloseImmediately()
    {
        if (m_State == eStateId.CLOSED)
        {
            return;
        }

        m_State = eStateId.CLOSING;
        CloseViewComponents();
        OnViewClosed();
    }
    #endregion

    #region IObserver
    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (m_CloseButton != null && m_HasFocus && m_CloseButton.IsFired(subject, args))
        {
            FlowManager.Instance.TriggerAction(ACTION_CLOSE, null, null);
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Gathers the view components and the subjects under the view, inactive ones included, and
    /// registers the view on each subject.
    /// </summary>
    private void CollectViewParts()
    {
        foreach (ViewComponent viewComponent in GetComponentsInChildren<ViewComponent>(true))
        {
            if (!m_ViewComponents.Contains(viewComponent))
            {
                m_ViewComponents.Add(viewComponent);
            }
        }

        foreach (Subject subject in GetComponentsInChildren<Subject>(true))
        {
            if (subject != this && !m_SubjectsList.Contains(subject))
            {
                m_SubjectsList.Add(subject);
                subject.RegisterObserver(this);
            }
        }

        if (m_CloseButton != null)
        {
            m_CloseButton.RegisterObserver(this);
        }
    }

    private void CloseViewComponents()
    {
        foreach (ViewComponent viewComponent in m_ViewComponents)
        {
            if (viewComponent != null)
            {
                viewComponent.StartClosingSequence();
            }
        }
    }

    private IEnumerator OpenOnNextFrame()
    {
        yield return null;

        if (!m_IsOpeningStarted && m_State != eStateId.CLOSING && m_State != eStateId.CLOSED)
        {
            m_IsOpeningStarted = true;
            StartOpeningSequence();
        }
    }
    #endregion
}
