using System;
using System.Collections.Generic;
using UnityEngine;

public class SaveManager
{
    public static SaveManager Instance { get { throw new NotImplementedException(); } }
    public bool IsFirstTimeLaunch { get { throw new NotImplementedException(); } set { } }
    public bool HasFinishedFirstRecepie { get { throw new NotImplementedException(); } set { } }
    public int NumberOfPlaythroughs { get { throw new NotImplementedException(); } set { } }
    public bool IsVOSFXOn { get { throw new NotImplementedException(); } set { } }
    public void Save() { }
}
