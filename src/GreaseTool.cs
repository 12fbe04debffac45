/*
 * Revealing tool holding the canvases it works on, assigned by GreaseStepView.
 */
using UnityEngine;

public class GreaseTool : RevealingTool
{
    protected RevealingCanvas[] m_Canvas;

    public RevealingCanvas[] Canvas {
        get {
            return m_Canvas;
        }
        set {
            m_Canvas = value;
        }
    }
}
