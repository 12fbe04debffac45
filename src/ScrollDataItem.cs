using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollDataItem
{
    public string m_ItemId;
    public GameObject m_ToBeDisplayed;
}
