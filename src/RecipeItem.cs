using UnityEngine;

/// <summary>
/// Anything StepItemPositionner slides in and out of the scene: bowls, desserts, tools,
/// ingredients. A step view gives it where and how it is displayed when it registers it; the item
/// keeps whether it is displayed or hidden and tells its observers when that changes.
/// </summary>
public class RecipeItem : SubjectObserver
{
    public enum eItemState
    {
        DISPLAYED,
        HIDDEN,
    }

    #region Editor
    /// <summary>
    /// When set, the item is left out of the step's display batch and moves to its anchor by
    /// itself once the step starts.
    /// </summary>
    public bool m_MoveToAnchorOnStart;
    public Shadow m_Shadow;
    #endregion

    #region Members
    protected string m_ItemID;

    /// <summary>
    /// Set while the item is collected for hiding at a step change, until it is hidden.
    /// </summary>
    protected bool m_IsMarkedAsHiding;

    protected bool m_ShouldHideOnNextStep = true;
    protected bool m_ShouldHideOnPrevious = true;

    private eItemState m_ItemState = eItemState.HIDDEN;
    #endregion

    #region Properties
    /// <summary>
    /// The item's id; without one set, the object's name (without a "(Clone)" suffix).
    /// </summary>
    public string ItemID
    {
        get
        {
            if (string.IsNullOrEmpty(m_ItemID))
            {
                return name.Replace("(Clone)", string.Empty);
            }
            return m_ItemID;
        }
        internal set
        {
            m_ItemID = value;
        }
    }

    /// <summary>
    /// HIDDEN until the item has been displayed once.
    /// </summary>
    public eItemState ItemState
    {
        get { return m_ItemState; }
    }

    public Vector3 DisplayPosition { get; internal set; }
    public Vector3 DisplayScale { get; internal set; }
    public bool DisplayFromLeftSide { get; internal set; }
    public bool ShouldMove { get; internal set; }

    public bool ShouldHideOnNextStep
    {
        get { return m_ShouldHideOnNextStep; }
    }

    public bool ShouldHideOnPrevious
    {
        get { return m_ShouldHideOnPrevious; }
    }

    public bool MarkedAsHiding
    {
        get { return m_IsMarkedAsHiding; }
        set { m_IsMarkedAsHiding = value; }
    }
    #endregion

    #region Step Life Cycle
    /// <summary>
    /// Whether the item may start moving out. Hiding waits until every item of the batch says
    /// yes.
    /// </summary>
    public virtual bool IsReadyToExit()
    {
        return true;
    }

    /// <summary>
    /// Called on every registered item when the step changes, before the ones to hide are marked,
    /// so a mark left from an earlier change is cleared.
    /// </summary>
    public virtual void OnStepChange()
    {
        m_IsMarkedAsHiding = false;
    }

    public virtual void Reset()
    {
        m_IsMarkedAsHiding = false;
    }

    /// <summary>
    /// The item reached its display position: its shadow stays in place and observers get
    /// DISPLAYED.
    /// </summary>
    public void OnItemDisplayed()
    {
        m_ItemState = eItemState.DISPLAYED;
        m_IsMarkedAsHiding = false;

        if (m_Shadow != null)
        {
            m_Shadow.IsMoving = false;
        }

        NotifyObservers(eItemState.DISPLAYED);
    }

    /// <summary>
    /// The item left the screen: it is switched off, so the next display slides it in from its
    /// edge, and observers get HIDDEN. Switching off comes first, so an observer may display it
    /// again at once.
    /// </summary>
    public void OnItemHidden()
    {
        m_ItemState = eItemState.HIDDEN;
        m_IsMarkedAsHiding = false;

        if (m_Shadow != null)
        {
            m_Shadow.IsMoving = false;
        }

        gameObject.SetActive(false);

        NotifyObservers(eItemState.HIDDEN);
    }
    #endregion

    #region Shadow
    /// <summary>
    /// Shows the shadow and lets it fade in.
    /// </summary>
    public void ActivateShadow()
    {
        if (m_Shadow != null)
        {
            m_Shadow.gameObject.SetActive(true);
            m_Shadow.ExpandShadow = true;
        }
    }

    /// <summary>
    /// Lets the shadow fade out.
    /// </summary>
    public void DesactivateShadow()
    {
        if (m_Shadow != null)
        {
            m_Shadow.ExpandShadow = false;
        }
    }
    #endregion
}
