using System;
using System.Collections.Generic;
using UnityEngine;

public class RevealingTool : ApplianceTool
{
    public Transform m_ToolVisual;
    public float m_InLineBrushScale;
    public float m_OutLineBrushScale;
    public Texture m_BrushTexture;
    public virtual bool OnTouchBegan(TouchEvent evt) { throw new NotImplementedException(); }
    public virtual void OnTouchMoved(TouchEvent evt) { }
    public virtual void OnTouchEnded(TouchEvent evt) { }
}
