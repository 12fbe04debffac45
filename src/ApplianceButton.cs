using System;
using System.Collections.Generic;
using UnityEngine;

public class ApplianceButton : Subject
{
    public string m_ApplianceName;
    public void SetSelected(bool selected) { }
}
