using System;
using System.Collections.Generic;
using UnityEngine;

public class LineHintAnimation : MonoBehaviour
{
    public void StartAnimation() { }
    public void StopAnimation() { }
}
