using System;
using System.Collections.Generic;
using UnityEngine;

public class BudgeInternetReachability
{
    public static BudgeInternetReachability Instance { get { throw new NotImplementedException(); } }
    public bool IsInternetReachable { get { throw new NotImplementedException(); } }
}
