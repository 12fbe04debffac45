// Stand-in for the studio's native sharing bridge (mail composer, photo library): answers the game's sharing requests through m_SharingResult.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sharing capabilities of the device and the result callback of each share. Email is always
/// available; the photo library is open unless a test restricts it.
/// </summary>
public class SharingManager
{
    public enum eSharingResult
    {
        SUCCESS,
        FAILED,
    }

    public enum eSharingDescription
    {
        SENT,
        SAVED,
        POSTED,
        PHOTOS_RESTRICTED,
    }

    /// <summary>
    /// Payload of the sharing callback.
    /// </summary>
    public struct sSharingDelegate
    {
        public eSharingResult result;
        public eSharingDescription description;
    }

    #region Members
    /// <summary>
    /// Called with the outcome of each share.
    /// </summary>
    public Action<sSharingDelegate> m_SharingResult;

    private bool m_IsPhotoLibraryRestricted = false;
    #endregion Members

    #region Singleton Setup
    private static SharingManager m_Instance = null;
    public static SharingManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new SharingManager();
            }
            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    /// <summary>
    /// When true (a test's setting), saving to the photo library fails with PHOTOS_RESTRICTED.
    /// </summary>
    public bool IsPhotoLibraryRestricted
    {
        get { return m_IsPhotoLibraryRestricted; }
        set { m_IsPhotoLibraryRestricted = value; }
    }
    #endregion Properties

    #region Public Methods
    public bool CanSendEmail()
    {
        return true;
    }

    /// <summary>
    /// Answers a share through m_SharingResult.
    /// </summary>
    public void SendResult(eSharingResult result, eSharingDescription description)
    {
        if (m_SharingResult != null)
        {
            sSharingDelegate answer = new sSharingDelegate();
            answer.result = result;
            answer.description = description;
            m_SharingResult(answer);
        }
    }
    #endregion Public Methods
}
