using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tool the player moves over the canvases to paint them (a butter stick, an icing bag). It takes a
/// touch that begins on its visual's collider or over an enabled canvas, follows the finger with its
/// visual, and hands the touch to the enabled canvases under it, which paint and score the stroke.
/// </summary>
public class RevealingTool : ApplianceTool, ITouchable
{
    #region Public variables
    /// <summary>
    /// What is seen and grabbed (with its collider); it is kept under the finger while painting.
    /// </summary>
    public Transform m_ToolVisual;
    public float m_InLineBrushScale;
    public float m_OutLineBrushScale;
    public Texture m_BrushTexture;
    #endregion

    #region Private variables
    private TouchableComponent m_TouchableComponent;
    private List<TouchableCanvas> m_PaintedCanvases = new List<TouchableCanvas>();
    private bool m_IsTouching;
    #endregion

    #region MonoBehaviour
    protected override void Start()
    {
        base.Start();

        m_TouchableComponent = new TouchableComponent(this);
        m_TouchableComponent.RegisterTouchComponent(TouchHandler.Priority.Medium);
        m_TouchableComponent.getTouchHandler().m_swallowsTouches = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_TouchableComponent != null)
        {
            m_TouchableComponent.UnregisterTouchComponent();
            m_TouchableComponent = null;
        }
        m_PaintedCanvases.Clear();
    }
    #endregion

    #region ITouchable
    /// <summary>
    /// Takes the touch while a canvas is enabled, when it begins on the tool or over an enabled
    /// canvas; the tool then jumps under the finger and starts painting.
    /// </summary>
    public virtual bool OnTouchBegan(TouchEvent evt)
    {
        List<TouchableCanvas> canvases = FindEnabledCanvases();
        if (canvases.Count == 0)
        {
            return false;
        }

        Vector3 position = ToWorld(evt);
        m_PaintedCanvases.Clear();
        foreach (TouchableCanvas canvas in canvases)
        {
            if (canvas.OnTouchBegan(evt))
            {
                m_PaintedCanvases.Add(canvas);
            }
        }

        if (m_PaintedCanvases.Count == 0 && !IsOnToolVisual(position))
        {
            return false;
        }

        m_IsTouching = true;
        MoveVisualTo(position);
        return true;
    }

    /// <summary>
    /// Follows the finger; the canvases already painted continue their stroke, and an enabled canvas
    /// the finger enters starts one.
    /// </summary>
    public virtual void OnTouchMoved(TouchEvent evt)
    {
        if (!m_IsTouching)
        {
            return;
        }

        MoveVisualTo(ToWorld(evt));

        foreach (TouchableCanvas canvas in m_PaintedCanvases)
        {
            if (canvas != null)
            {
                canvas.OnTouchMoved(evt);
            }
        }

        foreach (TouchableCanvas canvas in FindEnabledCanvases())
        {
            if (!m_PaintedCanvases.Contains(canvas) && canvas.OnTouchBegan(evt))
            {
                m_PaintedCanvases.Add(canvas);
            }
        }
    }

    /// <summary>
    /// Ends the strokes; the tool stays where it was released.
    /// </summary>
    public virtual void OnTouchEnded(TouchEvent evt)
    {
        if (!m_IsTouching)
        {
            return;
        }

        m_IsTouching = false;
        foreach (TouchableCanvas canvas in m_PaintedCanvases)
        {
            if (canvas != null)
            {
                canvas.OnTouchEnded(evt);
            }
        }
        m_PaintedCanvases.Clear();
    }
    #endregion

    #region Private methods
    private static List<TouchableCanvas> FindEnabledCanvases()
    {
        List<TouchableCanvas> canvases = new List<TouchableCanvas>();
        foreach (TouchableCanvas canvas in FindObjectsOfType(typeof(TouchableCanvas)))
        {
            if (canvas.IsEnabled)
            {
                canvases.Add(canvas);
            }
        }
        return canvases;
    }

    private bool IsOnToolVisual(Vector3 position)
    {
        Collider visualCollider = m_ToolVisual.collider;
        if (visualCollider == null || !visualCollider.enabled)
        {
            return false;
        }

        Bounds bounds = visualCollider.bounds;
        return position.x >= bounds.min.x && position.x <= bounds.max.x &&
            position.y >= bounds.min.y && position.y <= bounds.max.y;
    }

    /// <summary>
    /// Moves the tool in x and y so its visual sits at the given world point; depth is kept.
    /// </summary>
    private void MoveVisualTo(Vector3 position)
    {
        Vector3 visualPosition = m_ToolVisual.position;
        Vector3 toolPosition = transform.position;
        transform.position = new Vector3(
            toolPosition.x + position.x - visualPosition.x,
            toolPosition.y + position.y - visualPosition.y,
            toolPosition.z);
    }

    private static Vector3 ToWorld(TouchEvent evt)
    {
        return CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0f));
    }
    #endregion
}
