using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that reads the device's touches every frame and hands them to the registered
/// TouchHandlers. A touch that begins is offered to the handlers whose object it hits, highest
/// priority first; a handler that returns true from OnTouchBegan owns that finger and gets its
/// moves and its end. A swallowing owner keeps the touch from the handlers below it.
/// </summary>
public class TouchManager : MonoBehaviour
{
    #region Members
    private List<TouchHandler> m_Handlers = new List<TouchHandler>();

    /// <summary>
    /// Handlers that claimed each finger, by finger id.
    /// </summary>
    private Dictionary<int, List<TouchHandler>> m_TouchOwners = new Dictionary<int, List<TouchHandler>>();

    /// <summary>
    /// Time and screen position of the last event of each finger, for deltaTime and cancelling.
    /// </summary>
    private Dictionary<int, float> m_LastEventTimes = new Dictionary<int, float>();
    private Dictionary<int, Vector2> m_LastPositions = new Dictionary<int, Vector2>();

    private int m_RegistrationCount = 0;
    #endregion

    #region Singleton Setup
    private static TouchManager m_Instance = null;

    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named TouchManager and its component, or creates whichever is missing.
    /// </summary>
    public static TouchManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("TouchManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("TouchManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<TouchManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<TouchManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion

    #region MonoBehaviour
    protected void Update()
    {
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    OnTouchBegan(touch);
                    break;

                case TouchPhase.Moved:
                    OnTouchMoved(touch);
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    OnTouchEnded(touch);
                    break;
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Ends every touch in progress: each owner gets OnTouchEnded at the finger's last position,
    /// and the finger's further moves and end are ignored. The next touch starts afresh.
    /// </summary>
    public void CancelAllTouches()
    {
        List<int> fingerIds = new List<int>(m_TouchOwners.Keys);
        foreach (int fingerId in fingerIds)
        {
            List<TouchHandler> owners;
            if (!m_TouchOwners.TryGetValue(fingerId, out owners))
            {
                continue;
            }

            m_TouchOwners.Remove(fingerId);
            TouchEvent evt = CreateEvent(fingerId, m_LastPositions[fingerId]);
            foreach (TouchHandler handler in owners)
            {
                if (m_Handlers.Contains(handler))
                {
                    handler.Touchable.OnTouchEnded(evt);
                }
            }
        }
    }

    internal void AddHandler(TouchHandler handler)
    {
        if (!m_Handlers.Contains(handler))
        {
            handler.m_Order = m_RegistrationCount++;
            m_Handlers.Add(handler);
        }
    }

    internal void RemoveHandler(TouchHandler handler)
    {
        m_Handlers.Remove(handler);
        foreach (List<TouchHandler> owners in m_TouchOwners.Values)
        {
            owners.Remove(handler);
        }
    }
    #endregion

    #region Touch Phases
    private void OnTouchBegan(Touch touch)
    {
        int fingerId = touch.fingerId;
        m_LastEventTimes[fingerId] = Time.time;
        m_LastPositions[fingerId] = touch.position;

        TouchEvent evt = new TouchEvent();
        evt.position = touch.position;
        evt.deltaTime = 0f;

        // The owner list is stored before the handlers are asked, so a CancelAllTouches made from
        // inside a handler also ends the owners found so far and stops the offer.
        List<TouchHandler> owners = new List<TouchHandler>();
        m_TouchOwners[fingerId] = owners;

        foreach (TouchHandler handler in FindTouchedHandlers(ScreenToWorld(touch.position)))
        {
            // A handler unregistered by an earlier one during this offer is skipped.
            if (!m_Handlers.Contains(handler))
            {
                continue;
            }

            bool isClaimed = handler.Touchable.OnTouchBegan(evt);

            if (!IsOwnerList(fingerId, owners))
            {
                return;
            }

            if (isClaimed)
            {
                owners.Add(handler);
                if (handler.m_swallowsTouches)
                {
                    break;
                }
            }
        }

        if (owners.Count == 0 && IsOwnerList(fingerId, owners))
        {
            m_TouchOwners.Remove(fingerId);
        }
    }

    private void OnTouchMoved(Touch touch)
    {
        List<TouchHandler> owners;
        if (!m_TouchOwners.TryGetValue(touch.fingerId, out owners))
        {
            return;
        }

        TouchEvent evt = CreateEvent(touch.fingerId, touch.position);
        foreach (TouchHandler handler in owners.ToArray())
        {
            // Stops when the touch was cancelled by an earlier owner.
            if (!IsOwnerList(touch.fingerId, owners))
            {
                return;
            }

            if (m_Handlers.Contains(handler))
            {
                handler.Touchable.OnTouchMoved(evt);
            }
        }
    }

    private void OnTouchEnded(Touch touch)
    {
        List<TouchHandler> owners;
        if (!m_TouchOwners.TryGetValue(touch.fingerId, out owners))
        {
            return;
        }

        m_TouchOwners.Remove(touch.fingerId);
        TouchEvent evt = CreateEvent(touch.fingerId, touch.position);
        foreach (TouchHandler handler in owners)
        {
            if (m_Handlers.Contains(handler))
            {
                handler.Touchable.OnTouchEnded(evt);
            }
        }
    }
    #endregion

    #region Hit Test
    /// <summary>
    /// The handlers hit at a world position, in the order they are offered the touch: higher
    /// priority first, then the collider nearest the camera, then the latest registered.
    /// </summary>
    private List<TouchHandler> FindTouchedHandlers(Vector3 worldPosition)
    {
        List<TouchHandler> touchedHandlers = new List<TouchHandler>();
        Dictionary<TouchHandler, float> distances = new Dictionary<TouchHandler, float>();

        foreach (TouchHandler handler in m_Handlers)
        {
            float distance;
            if (IsTouched(handler, worldPosition, out distance))
            {
                touchedHandlers.Add(handler);
                distances[handler] = distance;
            }
        }

        touchedHandlers.Sort(delegate (TouchHandler a, TouchHandler b)
        {
            int comparison = b.m_Priority.CompareTo(a.m_Priority);
            if (comparison == 0)
            {
                comparison = distances[a].CompareTo(distances[b]);
            }
            if (comparison == 0)
            {
                comparison = b.m_Order.CompareTo(a.m_Order);
            }
            return comparison;
        });

        return touchedHandlers;
    }

    /// <summary>
    /// A touchable that is a component is hit when the point lies, in x and y, inside the bounds
    /// of an enabled collider on its object or its active children; its object must be active and
    /// the component enabled. With no collider it cannot be hit. A touchable that is not a
    /// component has no place on screen, so it gets every touch, after the scene objects of its
    /// priority. The distance returned is the hit collider's depth from the camera.
    /// </summary>
    private bool IsTouched(TouchHandler handler, Vector3 worldPosition, out float distance)
    {
        distance = float.MaxValue;

        Component component = handler.Touchable as Component;
        if ((object)component == null)
        {
            return true;
        }

        // Unity's == also catches a destroyed component here.
        if (component == null || !component.gameObject.activeInHierarchy)
        {
            return false;
        }

        MonoBehaviour behaviour = component as MonoBehaviour;
        if (behaviour != null && !behaviour.enabled)
        {
            return false;
        }

        Camera camera = CameraManager.Instance.MainCamera;
        float cameraDepth = (camera != null) ? camera.transform.position.z : 0f;

        bool isTouched = false;
        foreach (Collider collider in component.GetComponentsInChildren<Collider>())
        {
            if (!collider.enabled)
            {
                continue;
            }

            Bounds bounds = collider.bounds;
            if (worldPosition.x >= bounds.min.x && worldPosition.x <= bounds.max.x &&
                worldPosition.y >= bounds.min.y && worldPosition.y <= bounds.max.y)
            {
                isTouched = true;
                distance = Mathf.Min(distance, Mathf.Abs(bounds.center.z - cameraDepth));
            }
        }

        return isTouched;
    }
    #endregion

    #region Helpers
    private Vector3 ScreenToWorld(Vector2 screenPosition)
    {
        Vector3 position = new Vector3(screenPosition.x, screenPosition.y, 0f);
        Camera camera = CameraManager.Instance.MainCamera;
        return (camera != null) ? camera.ScreenToWorldPoint(position) : position;
    }

    /// <summary>
    /// A move or end event; deltaTime is the time since the finger's previous event.
    /// </summary>
    private TouchEvent CreateEvent(int fingerId, Vector2 position)
    {
        float lastTime;
        if (!m_LastEventTimes.TryGetValue(fingerId, out lastTime))
        {
            lastTime = Time.time;
        }

        TouchEvent evt = new TouchEvent();
        evt.position = position;
        evt.deltaTime = Time.time - lastTime;

        m_LastEventTimes[fingerId] = Time.time;
        m_LastPositions[fingerId] = position;

        return evt;
    }

    /// <summary>
    /// Whether the finger is still owned through this very list, i.e. not ended or cancelled
    /// since the list was made.
    /// </summary>
    private bool IsOwnerList(int fingerId, List<TouchHandler> owners)
    {
        List<TouchHandler> currentOwners;
        return m_TouchOwners.TryGetValue(fingerId, out currentOwners) && currentOwners == owners;
    }
    #endregion
}
