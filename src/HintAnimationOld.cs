using System;
using System.Collections.Generic;
using UnityEngine;

public class HintAnimationOld : MonoBehaviour
{
    public void StartAnimation() { }
    public void StopAnimation() { }
}
