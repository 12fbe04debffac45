/// <summary>
/// A bowl that reacts when something is dipped in it.
/// </summary>
public interface IDippingContainer
{
    /// <summary>
    /// Called after an object was dipped in the container.
    /// </summary>
    void OnObjectDipped();
}
