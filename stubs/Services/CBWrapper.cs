using System;
using System.Collections.Generic;
using UnityEngine;

public static class CBWrapper
{
    public static void ShowInterstitial(string location) { }
}
