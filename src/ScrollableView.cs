using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollableView : MonoBehaviour
{
    public void Refresh() { }
}
