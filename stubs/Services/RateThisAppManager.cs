using System;
using System.Collections.Generic;
using UnityEngine;

public class RateThisAppManager
{
    public static RateThisAppManager Instance { get { throw new NotImplementedException(); } }
    public bool IsAppRated { get { throw new NotImplementedException(); } }
    public bool TriggerPopup() { throw new NotImplementedException(); }
}
