using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizedFontText : MonoBehaviour
{
    public void ForceRefresh() { }
}
