using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class SpecialOrder
{
    public string OrderName { get { throw new NotImplementedException(); } }
    public string Friend { get { throw new NotImplementedException(); } }
    /// Only .ToString() is used on it; element type unknown.
    public object Recipe { get { throw new NotImplementedException(); } }
    public bool IsCompleted { get { throw new NotImplementedException(); } set { } }
    public bool IsAllRequestsAccomplished { get { throw new NotImplementedException(); } }
    public bool CanUnlockSpecialOrders { get { throw new NotImplementedException(); } }
    public void UpdateRequestAccomplishment() { }
}
