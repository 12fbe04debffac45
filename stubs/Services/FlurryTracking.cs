using System;
using System.Collections.Generic;
using UnityEngine;

public class FlurryTracking
{
    public static FlurryTracking Instance { get { throw new NotImplementedException(); } }
    public void Initialize(string apiKey) { }
}
