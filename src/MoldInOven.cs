using System;
using System.Collections.Generic;
using UnityEngine;

public class MoldInOven : MonoBehaviour
{
    public void Reset() { }
    public void UpdateRise(float ratio) { }
}
