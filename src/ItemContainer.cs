using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemContainer : MonoBehaviour
{
    public string m_ItemId;
    public ScrollDataItem ScrollDataItem { get { throw new NotImplementedException(); } }
}
