using UnityEngine;

/// <summary>
/// A tool button beside the canvas, named after the appliance it selects. Touches on its box collider
/// are sent to the observers as touch states: TOUCH_BEGAN, then TOUCH_ENDED and, when the touch ends
/// on the button, TAPPED. The selected button shows its selection visual.
/// </summary>
public class ApplianceButton : Subject, ITouchable
{
    #region Public variables
    public string m_ApplianceName;

    /// <summary>
    /// Shown while this button's appliance is the current tool.
    /// </summary>
    public GameObject m_SelectedVisual;
    #endregion

    #region Private variables
    private TouchableComponent m_TouchableComponent;
    private bool m_IsTouching;
    #endregion

    #region MonoBehaviour
    private void Start()
    {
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
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Shows or hides the selection visual.
    /// </summary>
    public void SetSelected(bool selected)
    {
        m_SelectedVisual.SetActive(selected);
    }
    #endregion

    #region ITouchable
    public bool OnTouchBegan(TouchEvent evt)
    {
        if (!IsOnButton(evt))
        {
            return false;
        }

        m_IsTouching = true;
        NotifyObservers(TouchableComponent.TouchableComponentState.TOUCH_BEGAN);
        return true;
    }

    public void OnTouchMoved(TouchEvent evt)
    {
    }

    public void OnTouchEnded(TouchEvent evt)
    {
        if (!m_IsTouching)
        {
            return;
        }

        m_IsTouching = false;
        NotifyObservers(TouchableComponent.TouchableComponentState.TOUCH_ENDED);

        // A touch released off the button is not a tap.
        if (IsOnButton(evt))
        {
            NotifyObservers(TouchableComponent.TouchableComponentState.TAPPED);
        }
    }
    #endregion

    #region Private methods
    private bool IsOnButton(TouchEvent evt)
    {
        Vector3 position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0f));
        Bounds bounds = GetComponent<BoxCollider>().bounds;
        return position.x >= bounds.min.x && position.x <= bounds.max.x &&
            position.y >= bounds.min.y && position.y <= bounds.max.y;
    }
    #endregion
}
