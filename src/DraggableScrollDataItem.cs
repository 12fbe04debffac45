using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll item that can also be dragged out of its list (a tray item dropped on the scene).
/// </summary>
public class DraggableScrollDataItem : ScrollDataItem
{
}
