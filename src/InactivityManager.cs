using System;
using System.Collections.Generic;
using UnityEngine;

public class InactivityManager
{
    public static InactivityManager Instance { get { throw new NotImplementedException(); } }
    public void StartInactivityObject() { }
    public void StopAllInactivityObjects() { }
    public void AddInactivityObject(GameObject obj) { }
    public void RemoveInactivityObject(GameObject obj) { }
    public void ClearList() { }
}
