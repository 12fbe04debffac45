using System;
using System.Collections.Generic;
using UnityEngine;

public class BoundedText : MonoBehaviour
{
    public void UpdateText(string text) { }
}
