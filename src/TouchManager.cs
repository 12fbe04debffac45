using System;
using UnityEngine;

public class TouchManager
{
    public static TouchManager Instance { get { throw new NotImplementedException(); } }
    public void CancelAllTouches() { }
}
