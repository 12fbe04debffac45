/// <summary>
/// Receives what the player does with the items of a step's tray: a tap, a drag out of the tray
/// (each move), and the drop where the drag ended (the item is still at the drop position).
/// </summary>
public interface ITrayListener
{
    void OnItemTouchTap(ItemContainer itemContainer);
    void OnItemTouchDrag(ItemContainer itemContainer);
    void OnItemTouchDrop(ItemContainer itemContainer);
}
