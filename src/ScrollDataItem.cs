using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item of a scroll list: its id and the object laid out for it.
/// </summary>
[Serializable]
public class ScrollDataItem
{
    public string m_ItemId;
    public GameObject m_ToBeDisplayed;
}
