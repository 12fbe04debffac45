using System;
using System.Collections.Generic;
using UnityEngine;

public class GenericFunctions
{
    public static GenericFunctions Instance { get { throw new NotImplementedException(); } }
    public void ShowMessageBox(string message) { }
    public void ShowNoWifiPopup() { }
    public void GoToParentPage() { }
    public void OpenStore(string location, string itemKey, bool flag = true) { }
}
