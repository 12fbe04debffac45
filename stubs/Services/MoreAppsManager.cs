using System;
using System.Collections.Generic;
using UnityEngine;

public class MoreAppsManager
{
    public static MoreAppsManager Instance { get { throw new NotImplementedException(); } }
    public void ShowMoreAppsButton(string location, string prefabPath = null, float delay = 0f) { }
    public void HideMoreAppsButton() { }
}
