using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    public static LocalizationManager Instance { get { throw new NotImplementedException(); } }
    public string Language { get { throw new NotImplementedException(); } }
    public string GetLocalizedString(string key) { throw new NotImplementedException(); }
}
