using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : SubjectObserver
{
    protected virtual void OnItemSnap(ScrollDataItem dataItem) { }
    protected virtual void OnScrollTouchBegin(ScrollTouchController scrollTouchController) { }
    protected virtual void OnScrollTouchMove(ScrollTouchController scrollTouchController) { }
}
