// Stand-in for the sharing SDKs (Facebook, mail composer, photo library): records and prints what would go out, then answers through SharingManager.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shares the recipe card. Each email, Facebook post or saved photo is recorded in Shared and printed,
/// then SharingManager.Instance.m_SharingResult is told the outcome.
/// </summary>
public static class SharingController
{
    #region Members
    /// <summary>
    /// What went out, oldest first: "Email: subject", "Facebook: text", "Photo: name".
    /// </summary>
    public static readonly List<string> Shared = new List<string>();
    #endregion Members

    #region Public Methods
    public static void PostOnFacebook(Texture2D photo, string attachmentName, string textKey, string urlKey)
    {
        string text = Localize(textKey) + " " + Localize(urlKey);
        Record("Facebook: " + text.Trim());
        SharingManager.Instance.SendResult(SharingManager.eSharingResult.SUCCESS, SharingManager.eSharingDescription.POSTED);
    }

    public static void SendEmail(Texture2D photo, string attachmentPath, string attachmentName, string attachmentNameKey, string subjectKey, string bodyPart1Key, string bodyPart2Key, string urlKey)
    {
        string subject = Localize(subjectKey);
        Record("Email: " + subject);
        SharingManager.Instance.SendResult(SharingManager.eSharingResult.SUCCESS, SharingManager.eSharingDescription.SENT);
    }

    public static void AddToPhotoLibrary(Texture2D photo, string attachmentNameKey)
    {
        if (SharingManager.Instance.IsPhotoLibraryRestricted)
        {
            SharingManager.Instance.SendResult(SharingManager.eSharingResult.FAILED, SharingManager.eSharingDescription.PHOTOS_RESTRICTED);
            return;
        }

        Record("Photo: " + Localize(attachmentNameKey));
        SharingManager.Instance.SendResult(SharingManager.eSharingResult.SUCCESS, SharingManager.eSharingDescription.SAVED);
    }
    #endregion Public Methods

    #region Private Methods
    private static string Localize(string key)
    {
        return string.IsNullOrEmpty(key) ? string.Empty : LocalizationManager.Instance.GetLocalizedString(key);
    }

    private static void Record(string line)
    {
        Shared.Add(line);
        Debug.Log(line);
    }
    #endregion Private Methods
}
