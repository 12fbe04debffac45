using System;
using System.Collections.Generic;
using UnityEngine;

/// Name = property name ScrollItemController.ScrollData (type never written in the files).
public class ScrollData
{
    public List<ScrollDataItem> m_ComponentList;
}
