using System;
using System.Collections.Generic;
using UnityEngine;

public class PauseManager
{
    public static PauseManager Instance { get { throw new NotImplementedException(); } }
    public static bool IsInstanceNull { get { throw new NotImplementedException(); } }
    public bool IsPaused { get { throw new NotImplementedException(); } }
    public void Pause() { }
    public void Resume() { }
}
