using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollItemController : MonoBehaviour
{
    public float Decceleration { set { } }
    public ScrollData ScrollData { get { throw new NotImplementedException(); } }
    public void SnapToItem(int index) { }
    public ScrollDataItem GetSelectedComponent() { throw new NotImplementedException(); }
}
