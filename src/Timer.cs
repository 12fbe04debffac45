using System;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    public Action m_OnDone;
    public Timer(float duration) { }
    public void Start() { }
    public void Start(float duration) { }
    public void Update() { }
}
