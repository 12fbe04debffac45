using System;
using System.Collections.Generic;
using UnityEngine;

public class SidePanel : SubjectObserver
{
    public enum eState
    {
        CLOSED,
    }

    protected eState m_State;
    public void Open() { }
    public virtual void Close() { }
    protected virtual void OnPreOpen() { }
    protected virtual void OnPreHide() { }
    protected virtual void OnPostClose() { }
}
