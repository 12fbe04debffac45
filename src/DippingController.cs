using System.Collections;
using UnityEngine;

/// <summary>
/// Lets the player drag a dippable object (a dessert, a spoon, a tool) into the dipping zone of a
/// bowl. A drag starts on the object's dragging zone (DRAG_BEGAN). Released over the bowl's
/// "DippingZone" collider, the object dips down into the bowl (DIP_COMPLETED at the bottom), comes
/// back up and returns to where the drag began; after m_DipsToComplete dips the sequence is over
/// (DIP_SEQUENCE_COMPLETED) and the object can no longer be dragged. Released anywhere else, it goes
/// back (DRAG_RELEASE_OUTSIDE_TARGET_ZONE).
/// </summary>
public class DippingController : Subject, ITouchable
{
    public enum eDippingEvent
    {
        DIP_COMPLETED,
        DIP_SEQUENCE_COMPLETED,
        DRAG_BEGAN,
        DRAG_RELEASE_OUTSIDE_TARGET_ZONE,
    }

    #region Constants
    protected const string DIPPING_ZONE_NAME = "DippingZone";
    #endregion

    #region Public variables
    /// <summary>
    /// The collider the player grabs; its centre must be over the dipping zone on release.
    /// </summary>
    public Collider m_DraggingZone;

    /// <summary>
    /// How far, in world units, the object goes down into the bowl.
    /// </summary>
    public float m_DipDepth = 80f;

    /// <summary>
    /// Seconds for each move of the dip (down, up, back).
    /// </summary>
    public float m_MoveDuration = 0.4f;

    /// <summary>
    /// Seconds the object stays in the bowl.
    /// </summary>
    public float m_DipHoldDuration = 0.3f;
    public int m_DipsToComplete = 1;
    #endregion

    #region Private variables
    private Collider m_DippingZone;
    private TouchableComponent m_TouchableComponent;
    private Vector3 m_DragStartPosition;
    private Vector3 m_DraggingOffset;
    private bool m_IsDragging;
    private bool m_IsMoving;
    private bool m_IsDipping;
    private bool m_IsSequenceCompleted;
    private int m_DipCount;
    #endregion

    #region MonoBehaviour
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_TouchableComponent != null)
        {
            m_TouchableComponent.UnregisterTouchComponent();
            m_TouchableComponent = null;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Targets the bowl's dipping zone and starts a new sequence; the object can then be dragged.
    /// </summary>
    public void Init(Bowl bowl)
    {
        m_DippingZone = BakingUtils.FindTransformInHierarchy(bowl.transform, DIPPING_ZONE_NAME).collider;
        m_DipCount = 0;
        m_IsSequenceCompleted = false;
        m_IsDragging = false;

        if (m_TouchableComponent == null)
        {
            m_TouchableComponent = new TouchableComponent(this);
            m_TouchableComponent.RegisterTouchComponent(TouchHandler.Priority.Medium);
            m_TouchableComponent.getTouchHandler().m_swallowsTouches = true;
        }
    }
    #endregion

    #region ITouchable
    public bool OnTouchBegan(TouchEvent evt)
    {
        Vector3 position = ToWorld(evt);
        if (m_DippingZone == null || m_IsSequenceCompleted || m_IsMoving || m_IsDipping || !IsInside(position, m_DraggingZone.bounds))
        {
            return false;
        }

        m_IsDragging = true;
        m_DragStartPosition = transform.position;
        m_DraggingOffset = transform.position - new Vector3(position.x, position.y, transform.position.z);
        NotifyObservers(eDippingEvent.DRAG_BEGAN);
        return true;
    }

    public void OnTouchMoved(TouchEvent evt)
    {
        if (!m_IsDragging)
        {
            return;
        }

        Vector3 position = ToWorld(evt);
        transform.position = new Vector3(position.x, position.y, transform.position.z) + m_DraggingOffset;
    }

    public void OnTouchEnded(TouchEvent evt)
    {
        if (!m_IsDragging)
        {
            return;
        }

        m_IsDragging = false;
        if (IsInside(m_DraggingZone.bounds.center, m_DippingZone.bounds))
        {
            m_IsDipping = true;
            StartCoroutine(DipSequence());
        }
        else
        {
            NotifyObservers(eDippingEvent.DRAG_RELEASE_OUTSIDE_TARGET_ZONE);
            StartCoroutine(MoveTo(m_DragStartPosition).GetEnumerator());
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Down into the bowl, a pause, back up, then back to where the drag began.
    /// </summary>
    private IEnumerator DipSequence()
    {
        Vector3 abovePosition = transform.position;
        Vector3 dippedPosition = abovePosition - new Vector3(0f, m_DipDepth, 0f);

        foreach (object step in MoveTo(dippedPosition))
        {
            yield return step;
        }
        NotifyObservers(eDippingEvent.DIP_COMPLETED);

        for (float waited = 0f; waited < m_DipHoldDuration; )
        {
            yield return null;
            if (!PauseManager.Instance.IsPaused)
            {
                waited += Time.deltaTime;
            }
        }

        foreach (object step in MoveTo(abovePosition))
        {
            yield return step;
        }
        foreach (object step in MoveTo(m_DragStartPosition))
        {
            yield return step;
        }
        m_IsDipping = false;

        ++m_DipCount;
        if (m_DipCount >= m_DipsToComplete)
        {
            m_IsSequenceCompleted = true;
            NotifyObservers(eDippingEvent.DIP_SEQUENCE_COMPLETED);
        }
    }

    /// <summary>
    /// Moves there in m_MoveDuration, one step a frame; the object cannot be grabbed meanwhile.
    /// </summary>
    private IEnumerable MoveTo(Vector3 target)
    {
        m_IsMoving = true;
        Vector3 start = transform.position;
        for (float elapsed = 0f; elapsed < m_MoveDuration; )
        {
            yield return null;
            if (!PauseManager.Instance.IsPaused)
            {
                elapsed += Time.deltaTime;
                transform.position = Vector3.Lerp(start, target, Mathf.Clamp01(elapsed / m_MoveDuration));
            }
        }
        transform.position = target;
        m_IsMoving = false;
    }

    private static bool IsInside(Vector3 position, Bounds bounds)
    {
        return position.x >= bounds.min.x && position.x <= bounds.max.x &&
            position.y >= bounds.min.y && position.y <= bounds.max.y;
    }

    private static Vector3 ToWorld(TouchEvent evt)
    {
        return CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0f));
    }
    #endregion
}
