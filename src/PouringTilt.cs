/*
 * While active, reads the device tilt on each unpaused frame and drives an IPouring item.
 * Accelerometer x at or below the trigger calls BeginPouring, and anything above it calls
 * PausePouring, so the item receives one call or the other every frame. The hint prefab is loaded
 * from Resources on first use and destroyed with this component.
 */
using UnityEngine;

public class PouringTilt : MonoBehaviour
{
    public const string TILT_PREFAB_PATH = "Prefabs/GameScene/Hints/TiltHint";
    public const float POURING_TILT_TRIGGER = -0.4f;

    protected bool m_IsActive;

    protected TiltHint m_TiltHint;
    protected IPouring m_PouringItem;

    public TiltHint TiltHint
    {
        get { return m_TiltHint; }
    }

    public IPouring PouringItem
    {
        set { m_PouringItem = value; }
    }

    public bool IsActive
    {
        get
        {
            return m_IsActive;
        }
        set
        {
            // Switching off an active tilt stops the hint animation but keeps the hint object for
            // reuse.
            if (!value && m_IsActive)
                DisableHint();

            m_IsActive = value;
        }
    }

    protected virtual void Update()
    {
        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        if (m_IsActive)
        {
            // Example: x = -0.5 begins pouring, and x = -0.3 pauses. m_PouringItem must be set
            // before the tilt is activated.
            if (Input.acceleration.x <= POURING_TILT_TRIGGER)
            {
                m_PouringItem.BeginPouring();
            }
            else
            {
                m_PouringItem.PausePouring();
            }
        }
    }

    protected virtual void OnDestroy()
    {
        m_PouringItem = null;

        DestroyTilt();
    }

    public void DestroyTilt()
    {
        if (null != m_TiltHint)
        {
            Destroy(m_TiltHint.gameObject);
            m_TiltHint = null;
        }
    }

    public void ActivateHint()
    {
        if (null == m_TiltHint)
        {
            CreateTiltHintObject();
        }

        if (null != m_TiltHint)
        {
            m_TiltHint.StartAnimation();
        }
    }

    public void DisableHint()
    {
        if (null != m_TiltHint)
        {
            m_TiltHint.StopAnimation();
        }
    }

    private void CreateTiltHintObject()
    {
        GameObject hint = Instantiate(Resources.Load(TILT_PREFAB_PATH)) as GameObject;

        if (null != hint)
        {
            m_TiltHint = hint.GetComponentInChildren<TiltHint>();

            if (null != m_TiltHint)
            {
                // Centres the hint at x and y zero while keeping its own depth.
                m_TiltHint.transform.position = new Vector3(0, 0, m_TiltHint.transform.position.z);
            }
        }
    }
}
