using System;
using UnityEngine;

/// Base of RevealingCanvas: a touch-driven paint canvas that is also an observer.
public class TouchableCanvas : SubjectObserver
{
    protected Renderer m_Renderer;
    public bool IsEnabled { get { throw new NotImplementedException(); } set { } }
    public Color BrushColor { set { } }
    public float BrushScale { set { } }
    public Texture BrushTexture { set { } }
    public void Clear(Color color) { }
    public virtual void RenderLine(Vector2 start, Vector2 end) { }
    public virtual bool OnTouchBegan(TouchEvent evt) { throw new NotImplementedException(); }
    public virtual void OnTouchMoved(TouchEvent evt) { }
}
