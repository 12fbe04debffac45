using System;
using System.Collections.Generic;
using UnityEngine;

public class SlicingSequence : Subject
{
    public enum eSlicingEvent
    {
        SLICING_SUCCESSFUL,
    }

    public Vector3 m_PositionOffset;
    public void SetTool(CuttingTool tool) { }
}
