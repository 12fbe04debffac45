using UnityEngine;

/// <summary>
/// Parent page: the parents' album of recipe cards (with sharing), the settings, and a button restoring
/// the purchases made on the store.
/// </summary>
public class ParentPageView : View
{
    #region Constants

    private const string LOCALIZED_KEY_PURCHASE_RESTRICTED = "PURCHASE_RESTRICTED_MSG";
    private const string FLOW_ACTION_GALLERY = "GO_TO_GALLERY";
    private const string FLOW_ACTION_SETTINGS = "GO_TO_SETTINGS";

    #endregion

    #region Editor

    public UIButton m_RestorePurchasesButton;
    public UIButton m_AlbumButton;
    public UIButton m_SettingsButton;

    #endregion

    #region Overrides

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (m_RestorePurchasesButton != null && m_RestorePurchasesButton.IsFired(subject, args))
        {
            HandleRestorePurchasesPressed();
        }
        else if (m_AlbumButton != null && m_AlbumButton.IsFired(subject, args))
        {
            Telemetry.ParentPageAlbumClicked();
            FlowManager.Instance.TriggerAction(FLOW_ACTION_GALLERY, null, null);
        }
        else if (m_SettingsButton != null && m_SettingsButton.IsFired(subject, args))
        {
            FlowManager.Instance.TriggerAction(FLOW_ACTION_SETTINGS, null, null);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Asks the store to restore the purchases, unless purchases are restricted on the device.
    /// </summary>
    protected virtual void HandleRestorePurchasesPressed()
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

    /// <summary>
    /// Tells the player that purchases are restricted on this device.
    /// </summary>
    protected void OnPurchaseRestricted()
    {
        GenericFunctions.Instance.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString(LOCALIZED_KEY_PURCHASE_RESTRICTED));
    }

    #endregion
}
