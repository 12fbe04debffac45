using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the localized string of m_Key in the TextMesh on the same object, when it starts and on each
/// RefreshText (after a language change).
/// </summary>
public class LocalizedText : MonoBehaviour
{
    #region Members
    public string m_Key;
    #endregion Members

    #region MonoBehaviour
    void Start()
    {
        RefreshText();
    }
    #endregion MonoBehaviour

    #region Public Methods
    public void RefreshText()
    {
        TextMesh textMesh = GetComponent<TextMesh>();
        if (textMesh != null && !string.IsNullOrEmpty(m_Key))
        {
            textMesh.text = LocalizationManager.Instance.GetLocalizedString(m_Key);
        }
    }
    #endregion Public Methods
}
