using System;
using System.Collections.Generic;
using UnityEngine;

/// PLACEHOLDER NAME: type of RecipeStepView<T>.m_TrayController (never named in the files).
public class TrayController
{
    public ITrayListener TrayListener { set { } }
    public TrayDataController TrayDataController { get { throw new NotImplementedException(); } }
    public void OpenTray() { }
    public void CloseTray() { }
    public void HighlightItem(string itemId) { }
}
