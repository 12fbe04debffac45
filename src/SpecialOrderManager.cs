using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialOrderManager
{
    public static SpecialOrderManager Instance { get { throw new NotImplementedException(); } }
    public SpecialOrder FindFirstIncompleteSpecialOrder() { throw new NotImplementedException(); }
}
