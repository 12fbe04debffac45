using System;
using System.Collections.Generic;
using UnityEngine;

public interface ITrayListener
{
    void OnItemTouchTap(ItemContainer itemContainer);
    void OnItemTouchDrag(ItemContainer itemContainer);
    void OnItemTouchDrop(ItemContainer itemContainer);
}
