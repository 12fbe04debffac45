using UnityEngine;

/// <summary>
/// Settings screen for parents, with a button restoring the purchases made on the store.
/// </summary>
public class SettingsView : View
{
    #region Constants

    private const string LOCALIZED_KEY_PURCHASE_RESTRICTED = "PURCHASE_RESTRICTED_MSG";

    #endregion

    #region Editor

    public UIButton m_RestorePurchasesButton;

    #endregion

    #region Overrides

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (m_RestorePurchasesButton != null && m_RestorePurchasesButton.IsFired(subject, args))
        {
            HandleRestorePurchasesPressed();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Asks the store to restore the purchases.
    /// </summary>
    protected virtual void HandleRestorePurchasesPressed()
    {
        InAppStoreController.Instance.RestoreButtonPressed();
    }

    /// <summary>
    /// Tells the player that purchases are restricted on this device.
    /// </summary>
    protected void OnPurchaseRestricted()
    {
        GenericFunctions.Instance.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString(LOCALIZED_KEY_PURCHASE_RESTRICTED));
    }

    #endregion
}
