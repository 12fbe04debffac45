using System;
using System.Collections.Generic;
using UnityEngine;

public class HardwareManager
{
    public static HardwareManager Instance { get { throw new NotImplementedException(); } }
    public bool IsLowEndDevice() { throw new NotImplementedException(); }
}
