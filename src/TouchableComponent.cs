/// <summary>
/// Connects an ITouchable to TouchManager: registering creates its TouchHandler with a priority,
/// unregistering removes it so it gets no more touches.
/// </summary>
public class TouchableComponent
{
    /// <summary>
    /// What a touchable tells its observers. Two naming styles are in use: TouchBegan, TouchMoved
    /// and TouchEnded for dragged objects; TAPPED, TOUCH_BEGAN and TOUCH_ENDED for canvases and
    /// appliance buttons.
    /// </summary>
    public enum TouchableComponentState
    {
        TouchBegan,
        TouchMoved,
        TouchEnded,
        TAPPED,
        TOUCH_BEGAN,
        TOUCH_ENDED,
    }

    #region Members
    private readonly ITouchable m_Touchable;
    private TouchHandler m_TouchHandler;
    #endregion

    public TouchableComponent(ITouchable touchable)
    {
        m_Touchable = touchable;
    }

    internal ITouchable Touchable
    {
        get { return m_Touchable; }
    }

    /// <summary>
    /// Registers with TouchManager under a new handler; registering again replaces the previous
    /// handler.
    /// </summary>
    public void RegisterTouchComponent(TouchHandler.Priority priority)
    {
        UnregisterTouchComponent();

        m_TouchHandler = new TouchHandler(this, priority);
        TouchManager.Instance.AddHandler(m_TouchHandler);
    }

    /// <summary>
    /// Removes the handler, also from any touch it owns. Nothing is created when the touch manager
    /// is already gone (scene teardown).
    /// </summary>
    public void UnregisterTouchComponent()
    {
        if (m_TouchHandler != null && !TouchManager.IsInstanceNull)
        {
            TouchManager.Instance.RemoveHandler(m_TouchHandler);
        }

        m_TouchHandler = null;
    }

    /// <summary>
    /// The handler of the current registration, or null when not registered.
    /// </summary>
    public TouchHandler getTouchHandler()
    {
        return m_TouchHandler;
    }
}
