using System;
using System.Collections.Generic;
using UnityEngine;

public class BakingCommonFunctions
{
    public static BakingCommonFunctions Instance { get { throw new NotImplementedException(); } }
    public void ShowCheckmark() { }
    public void ShowCheckmark(Vector3 position, Action onDisappeared, string suffix) { }
    public void ShowPhotosRestrictedPopup() { }
}
