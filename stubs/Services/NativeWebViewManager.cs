// Stand-in for the native web view plugin: prints the page that would open.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens a URL in a native web view over the game.
/// </summary>
public static class NativeWebViewManager
{
    public static void NativeWebViewShowView(string url)
    {
        Debug.Log("Web view: " + url);
    }
}
