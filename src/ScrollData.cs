using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items of a scroll list, in order.
/// </summary>
[Serializable]
public class ScrollData
{
    public List<ScrollDataItem> m_ComponentList = new List<ScrollDataItem>();
}
