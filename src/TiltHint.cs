using System;
using System.Collections.Generic;
using UnityEngine;

public class TiltHint : MonoBehaviour
{
    public void StartAnimation() { }
    public void StopAnimation() { }
}
