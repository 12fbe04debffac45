using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizedText : MonoBehaviour
{
    public void RefreshText() { }
}
