using System;
using System.Collections.Generic;
using UnityEngine;

public class FlowManager
{
    public static FlowManager Instance { get { throw new NotImplementedException(); } }
    /// Always called as TriggerAction(action, null, null); types of the last two parameters unknown.
    public void TriggerAction(string action, Dictionary<string, object> parameters, object extra) { }
}
