using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppStore
{
    public static InAppStore Instance { get { throw new NotImplementedException(); } }
    public bool IsPurchaseRestricted() { throw new NotImplementedException(); }
}
