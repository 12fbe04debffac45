/*
 * Sends a restore-purchases press to the restricted-purchase handler when purchasing is
 * restricted, and otherwise to the store controller.
 */
using UnityEngine;

public class CustomSettingsView : SettingsView
{
    protected override void HandleRestorePurchasesPressed()
    {
        if (InAppStore.Instance.IsPurchaseRestricted())
        {
            OnPurchaseRestricted();
        }
        else
        {
            InAppStoreController.Instance.RestoreButtonPressed();
        }
    }
}
