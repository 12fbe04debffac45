using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A localized text whose font follows the language. ForceRefresh applies the current language to the
/// LocalizedText on the same object (its string; fonts are not drawn here).
/// </summary>
public class LocalizedFontText : MonoBehaviour
{
    #region Public Methods
    public void ForceRefresh()
    {
        LocalizedText text = GetComponent<LocalizedText>();
        if (text != null)
        {
            text.RefreshText();
        }
    }
    #endregion Public Methods
}
