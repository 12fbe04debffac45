using System;
using System.Collections.Generic;
using UnityEngine;

public class VOController
{
    /// struct inferred from the `s` prefix and copy-then-mutate use (vo.m_IsQueued = true); a class would compile too.
    public struct sVOInfo
    {
        public bool m_IsQueued;
        public sVOInfo(string path, string text, bool isQueued = false, bool flag = false) { m_IsQueued = isQueued; }
    }

    public static VOController Instance { get { throw new NotImplementedException(); } }
    public static bool IsInstanceNull { get { throw new NotImplementedException(); } }

    /// Used with +=, -=, = method and = null.
    public Action m_OnQueuedVOsEnded;

    public void PlayVO(sVOInfo voInfo) { }
    public void StopVO() { }
    public void CreateWindow(bool flag) { }
    public void RemoveWindow(bool flag1, bool flag2) { }
}
