using System;
using System.Collections.Generic;
using UnityEngine;

/// Base of CustomBasicFreezer. Mirrors Oven (Update / OnVoReactionCompleted / m_State) but uses its own FreezerState.
public class Freezer : ApplianceTool
{
    public enum FreezerState
    {
        SUCCESS,
    }

    protected FreezerState m_State;
    protected virtual void Update() { }
    protected virtual void OnVoReactionCompleted() { }
}
