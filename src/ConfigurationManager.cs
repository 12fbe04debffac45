using System;
using System.Collections.Generic;
using UnityEngine;

public class ConfigurationManager
{
    public static ConfigurationManager Instance { get { throw new NotImplementedException(); } }
    public int GetIntValue(string key, int defaultValue) { throw new NotImplementedException(); }
    public float GetFloatValue(string key, float defaultValue) { throw new NotImplementedException(); }
}
