using System;
using System.Collections.Generic;
using UnityEngine;

/// Name = property name TrayController.TrayDataController (type never written in the files).
public class TrayDataController
{
    public ScrollItemController m_ScrollItemController;
}
