/*
 * Receives touches after registering with the touch system in Start at its configured priority,
 * passing on the swallow setting, and unregisters on destroy. Each touch phase updates the drag
 * offset, the last world position or the delta time before it notifies observers, who read these
 * properties during the notification. Dragging keeps the object's z and the offset captured when
 * the touch began.
 */
using UnityEngine;

public class TouchableObject : Subject, ITouchable
{
    protected TouchableComponent m_TouchableComponent;
    [SerializeField]
    protected bool m_IsUniqueSelectableObject;

    protected float m_DeltaTime;

    [SerializeField]
    protected bool m_IsActive = true;
    [SerializeField]
    protected TouchHandler.Priority m_TouchPriority = TouchHandler.Priority.Medium;
    [SerializeField]
    protected bool m_SwallowTouches = true;

    protected Vector3 m_DraggingOffset = Vector3.zero;
    [SerializeField]
    protected bool m_IsDraggable = true;

    protected Vector3 m_LastTouchWorldPosition = Vector3.zero;

    public bool IsActive
    {
        get { return m_IsActive; }
        set
        {
            // This expects a Collider on the same GameObject.
            this.GetComponent<Collider>().enabled = value;
            m_IsActive = value;
        }
    }

    public bool IsUniqueSelectable
    {
        get { return m_IsUniqueSelectableObject; }
    }

    public float DeltaTime
    {
        get { return m_DeltaTime; }
    }

    public Vector3 LastTouchWorldPosition
    {
        get { return m_LastTouchWorldPosition; }
    }

    public Vector3 DraggingOffset
    {
        get { return m_DraggingOffset; }
    }

    public bool IsDraggable
    {
        get { return m_IsDraggable; }
        set { m_IsDraggable = value; }
    }

    public TouchHandler.Priority TouchPriority
    {
        get { return m_TouchPriority; }
    }

    protected virtual void Start()
    {
        RegisterTouchableComponent();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        UnregisterTouchableComponent();
    }

    private void RegisterTouchableComponent()
    {
        m_TouchableComponent = new TouchableComponent(this);
        m_TouchableComponent.RegisterTouchComponent(m_TouchPriority);
        m_TouchableComponent.getTouchHandler().m_swallowsTouches = m_SwallowTouches;
    }

    private void UnregisterTouchableComponent()
    {
        if (m_TouchableComponent != null)
        {
            m_TouchableComponent.UnregisterTouchComponent();
            m_TouchableComponent = null;
        }
    }

    public virtual bool OnTouchBegan(TouchEvent evt)
    {
        if (!m_IsActive)
        {
            // An inactive object declines the touch without changing its state or notifying
            // observers.
            return false;
        }

        Vector3 position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0.0f));
        // Example: an object at (2, 1, 5) touched at world (1.5, 1) gets offset (0.5, 0, 0).
        // Moving the touch to (3, 2) then puts the object at (3.5, 2, 5).
        this.m_DraggingOffset = base.transform.position - new Vector3(position.x, position.y, base.transform.position.z);
        this.m_DeltaTime = 0;
        this.m_LastTouchWorldPosition = position;

        NotifyObservers(TouchableComponent.TouchableComponentState.TouchBegan);

        return true;
    }

    public virtual void OnTouchMoved(TouchEvent evt)
    {
        // Moves with zero or negative delta are dropped entirely, with no update and no
        // notification.
        if (evt.deltaTime <= 0)
        {
            return;
        }

        Vector3 position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0.0f));

        // A non-draggable object stays put, but observers still get the new position.
        if (m_IsDraggable)
        {
            base.transform.position = new Vector3(position.x, position.y, base.transform.position.z) + this.m_DraggingOffset;
        }

        this.m_DeltaTime = evt.deltaTime;
        this.m_LastTouchWorldPosition = position;

        NotifyObservers(TouchableComponent.TouchableComponentState.TouchMoved);
    }

    public virtual void OnTouchEnded(TouchEvent evt)
    {
        // Only the delta is updated here; the last position stays at the last begin or move.
        this.m_DeltaTime = evt.deltaTime;

        NotifyObservers(TouchableComponent.TouchableComponentState.TouchEnded);
    }
}
