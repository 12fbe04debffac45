using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : Subject
{
    public int m_UIButtonID;
    public bool m_IsEnabled;
    /// NOTE: called directly on the button (m_TransferButton.SetActive(false)), not on its gameObject.
    public void SetActive(bool active) { }
    public bool IsDown(ISubject subject, object args) { throw new NotImplementedException(); }
    public bool IsFired(ISubject subject, object args) { throw new NotImplementedException(); }
}
