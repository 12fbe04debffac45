using System;
using System.Collections.Generic;
using UnityEngine;

/// Anything StepItemPositionner slides in/out of the scene.
public class RecipeItem : SubjectObserver
{
    public enum eItemState
    {
        DISPLAYED,
        HIDDEN,
    }

    public bool m_MoveToAnchorOnStart;
    public Shadow m_Shadow;
    protected string m_ItemID;

    public string ItemID { get { throw new NotImplementedException(); } }
    public eItemState ItemState { get { throw new NotImplementedException(); } }
    public Vector3 DisplayPosition { get { throw new NotImplementedException(); } }
    public Vector3 DisplayScale { get { throw new NotImplementedException(); } }
    public bool DisplayFromLeftSide { get { throw new NotImplementedException(); } }
    public bool ShouldMove { get { throw new NotImplementedException(); } }
    public bool ShouldHideOnNextStep { get { throw new NotImplementedException(); } }
    public bool ShouldHideOnPrevious { get { throw new NotImplementedException(); } }
    public bool MarkedAsHiding { get { throw new NotImplementedException(); } set { } }

    public virtual bool IsReadyToExit() { throw new NotImplementedException(); }
    public virtual void OnStepChange() { }
    public virtual void Reset() { }
    public void OnItemDisplayed() { }
    public void OnItemHidden() { }
    public void ActivateShadow() { }
    public void DesactivateShadow() { }
}
