using System;
using System.Collections.Generic;
using UnityEngine;

public class SharingManager
{
    public enum eSharingResult
    {
        SUCCESS,
    }

    public enum eSharingDescription
    {
        SENT,
        SAVED,
        PHOTOS_RESTRICTED,
    }

    /// Payload of the sharing callback (fields read: result, description); struct inferred from the `s` prefix.
    public struct sSharingDelegate
    {
        public eSharingResult result;
        public eSharingDescription description;
    }

    public static SharingManager Instance { get { throw new NotImplementedException(); } }

    /// Used with = method and +=/-=; delegate type never named (System.Action<> used here).
    public Action<sSharingDelegate> m_SharingResult;

    public bool CanSendEmail() { throw new NotImplementedException(); }
}
