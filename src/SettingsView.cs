using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingsView : View
{
    protected virtual void HandleRestorePurchasesPressed() { }
    protected void OnPurchaseRestricted() { }
}
