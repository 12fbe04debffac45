using System;
using System.Collections.Generic;
using UnityEngine;

public static class NativeWebViewManager
{
    public static void NativeWebViewShowView(string url) { }
}
