using System;
using System.Collections.Generic;
using UnityEngine;

public class Flash : MonoBehaviour
{
    /// Called as Play(Reset, null); the second argument is only ever null.
    public void Play(Action callback, Action secondCallback) { }
}
