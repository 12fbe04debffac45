using UnityEngine;

/// <summary>
/// A paint surface over a renderer. The touches handed to it paint lines with the brush colour, scale
/// and texture. What is painted lands in a texture laid over the renderer's bounds, set as the
/// material's main texture, so it can be read back where it landed. Observers hear TOUCH_BEGAN when
/// a stroke starts on the canvas and TOUCH_ENDED when it ends.
/// </summary>
public class TouchableCanvas : SubjectObserver, ITouchable
{
    #region Constants
    protected const string MAIN_TEXTURE_PROPERTY = "_MainTex";
    #endregion

    #region Public variables
    /// <summary>
    /// Texels along each side of the paint surface, which is stretched over the renderer's bounds.
    /// </summary>
    public int m_SurfaceResolution = 64;

    /// <summary>
    /// Brush diameter in world units at scale 1, used when the brush texture gives no width.
    /// </summary>
    public float m_BrushSize = 64f;
    #endregion

    #region Protected variables
    protected Renderer m_Renderer;
    #endregion

    #region Private variables
    private Texture2D m_Surface;
    private Color m_BrushColor = new Color(1f, 1f, 1f, 1f);
    private float m_BrushScale = 1f;
    private Texture m_BrushTexture;
    private bool m_IsEnabled;
    private bool m_IsTouching;
    private Vector2 m_LastTouchPosition;
    #endregion

    #region Accessors
    /// <summary>
    /// A disabled canvas takes no touch and paints nothing; a canvas starts disabled until its step
    /// enables it. Disabling it ends the stroke under way.
    /// </summary>
    public bool IsEnabled
    {
        get { return m_IsEnabled; }
        set
        {
            m_IsEnabled = value;
            if (!value)
            {
                OnTouchEnded(null);
            }
        }
    }

    public Color BrushColor
    {
        set { m_BrushColor = value; }
    }

    public float BrushScale
    {
        set { m_BrushScale = value; }
    }

    /// <summary>
    /// The brush stamp; its width, in world units at scale 1, sets the brush diameter.
    /// </summary>
    public Texture BrushTexture
    {
        set { m_BrushTexture = value; }
    }
    #endregion

    #region MonoBehaviour
    private void Awake()
    {
        m_Renderer = renderer;
        m_Surface = new Texture2D(m_SurfaceResolution, m_SurfaceResolution);
        m_Renderer.material.SetTexture(MAIN_TEXTURE_PROPERTY, m_Surface);
    }
    #endregion

    #region Painting
    /// <summary>
    /// Fills the whole surface with one colour (Color.clear wipes it).
    /// </summary>
    public void Clear(Color color)
    {
        for (int y = 0; y < m_SurfaceResolution; ++y)
        {
            for (int x = 0; x < m_SurfaceResolution; ++x)
            {
                m_Surface.SetPixel(x, y, color);
            }
        }
        m_Surface.Apply();
    }

    /// <summary>
    /// Paints a line between two world points with the current brush: every texel whose centre lies
    /// within the brush radius of the segment takes the brush colour, blended by its alpha.
    /// </summary>
    public virtual void RenderLine(Vector2 start, Vector2 end)
    {
        Bounds area = m_Renderer.bounds;
        Vector3 min = area.min;
        Vector3 size = area.size;
        if (size.x <= 0f || size.y <= 0f)
        {
            return;
        }

        float radius = GetBrushDiameter() * m_BrushScale * 0.5f;
        float texelWidth = size.x / m_SurfaceResolution;
        float texelHeight = size.y / m_SurfaceResolution;

        // Only the texels of the segment's box grown by the radius can be reached.
        int firstX = ToTexel(System.Math.Min(start.x, end.x) - radius, min.x, texelWidth);
        int lastX = ToTexel(System.Math.Max(start.x, end.x) + radius, min.x, texelWidth);
        int firstY = ToTexel(System.Math.Min(start.y, end.y) - radius, min.y, texelHeight);
        int lastY = ToTexel(System.Math.Max(start.y, end.y) + radius, min.y, texelHeight);

        for (int y = firstY; y <= lastY; ++y)
        {
            for (int x = firstX; x <= lastX; ++x)
            {
                float centerX = min.x + (x + 0.5f) * texelWidth;
                float centerY = min.y + (y + 0.5f) * texelHeight;
                if (DistanceToSegment(centerX, centerY, start, end) <= radius)
                {
                    m_Surface.SetPixel(x, y, Blend(m_Surface.GetPixel(x, y), m_BrushColor));
                }
            }
        }
        m_Surface.Apply();
    }

    private float GetBrushDiameter()
    {
        if (m_BrushTexture != null && m_BrushTexture.width > 0)
        {
            return m_BrushTexture.width;
        }
        return m_BrushSize;
    }

    /// <summary>
    /// The texel index holding a world coordinate, clamped to the surface.
    /// </summary>
    private int ToTexel(float coordinate, float origin, float texelSize)
    {
        int index = (int)System.Math.Floor((coordinate - origin) / texelSize);
        return System.Math.Max(0, System.Math.Min(m_SurfaceResolution - 1, index));
    }

    /// <summary>
    /// Distance from a point to the segment [start, end] (to start when both ends are the same).
    /// </summary>
    internal static float DistanceToSegment(float x, float y, Vector2 start, Vector2 end)
    {
        float segmentX = end.x - start.x;
        float segmentY = end.y - start.y;
        float lengthSquared = segmentX * segmentX + segmentY * segmentY;
        float t = 0f;
        if (lengthSquared > 0f)
        {
            t = ((x - start.x) * segmentX + (y - start.y) * segmentY) / lengthSquared;
            t = System.Math.Max(0f, System.Math.Min(1f, t));
        }
        float dx = x - (start.x + t * segmentX);
        float dy = y - (start.y + t * segmentY);
        return (float)System.Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// The brush colour laid over a texel's colour ("over" blending by the brush alpha).
    /// </summary>
    private static Color Blend(Color under, Color brush)
    {
        float alpha = brush.a + under.a * (1f - brush.a);
        if (alpha <= 0f)
        {
            return new Color(0f, 0f, 0f, 0f);
        }
        return new Color(
            (brush.r * brush.a + under.r * under.a * (1f - brush.a)) / alpha,
            (brush.g * brush.a + under.g * under.a * (1f - brush.a)) / alpha,
            (brush.b * brush.a + under.b * under.a * (1f - brush.a)) / alpha,
            alpha);
    }

    /// <summary>
    /// Whether a world point lies over the canvas (x and y only).
    /// </summary>
    private bool Contains(Vector3 worldPosition)
    {
        Bounds area = m_Renderer.bounds;
        return worldPosition.x >= area.min.x && worldPosition.x <= area.max.x &&
            worldPosition.y >= area.min.y && worldPosition.y <= area.max.y;
    }

    private static Vector3 ToWorld(TouchEvent evt)
    {
        return CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0f));
    }
    #endregion

    #region ITouchable
    /// <summary>
    /// Takes the touch when the canvas is enabled and the touch lies over it: paints a dot there and
    /// tells the observers TOUCH_BEGAN.
    /// </summary>
    public virtual bool OnTouchBegan(TouchEvent evt)
    {
        Vector3 position = ToWorld(evt);
        if (!m_IsEnabled || !Contains(position))
        {
            return false;
        }

        m_IsTouching = true;
        m_LastTouchPosition = new Vector2(position.x, position.y);
        RenderLine(m_LastTouchPosition, m_LastTouchPosition);
        NotifyObservers(TouchableComponent.TouchableComponentState.TOUCH_BEGAN);
        return true;
    }

    /// <summary>
    /// Paints from the last touched point to this one; what falls outside the canvas is dropped.
    /// </summary>
    public virtual void OnTouchMoved(TouchEvent evt)
    {
        if (!m_IsTouching || !m_IsEnabled)
        {
            return;
        }

        Vector3 world = ToWorld(evt);
        Vector2 position = new Vector2(world.x, world.y);
        RenderLine(m_LastTouchPosition, position);
        m_LastTouchPosition = position;
    }

    /// <summary>
    /// Ends the stroke and tells the observers TOUCH_ENDED.
    /// </summary>
    public virtual void OnTouchEnded(TouchEvent evt)
    {
        if (!m_IsTouching)
        {
            return;
        }

        m_IsTouching = false;
        NotifyObservers(TouchableComponent.TouchableComponentState.TOUCH_ENDED);
    }
    #endregion
}
