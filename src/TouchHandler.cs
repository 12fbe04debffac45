/// <summary>
/// A TouchableComponent's entry in TouchManager: its priority (higher priorities get a touch
/// first) and whether a claimed touch is kept from the handlers below it.
/// </summary>
public class TouchHandler
{
    public enum Priority
    {
        Low,
        Medium,
        High,
    }

    /// <summary>
    /// When true, a touch this handler claims in OnTouchBegan is not offered to lower handlers.
    /// </summary>
    public bool m_swallowsTouches;

    internal readonly TouchableComponent m_TouchableComponent;
    internal readonly Priority m_Priority;

    /// <summary>
    /// Registration number; among handlers of equal priority and depth the latest registered is
    /// asked first.
    /// </summary>
    internal int m_Order;

    internal TouchHandler(TouchableComponent touchableComponent, Priority priority)
    {
        m_TouchableComponent = touchableComponent;
        m_Priority = priority;
    }

    internal ITouchable Touchable
    {
        get { return m_TouchableComponent.Touchable; }
    }
}
