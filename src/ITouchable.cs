/// <summary>
/// Receiver of the touches TouchManager hands out. Returning true from OnTouchBegan claims the
/// finger: the receiver then gets its moves and its end.
/// </summary>
public interface ITouchable
{
    bool OnTouchBegan(TouchEvent evt);
    void OnTouchMoved(TouchEvent evt);
    void OnTouchEnded(TouchEvent evt);
}
