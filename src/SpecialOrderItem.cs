using System;
using System.Collections.Generic;
using UnityEngine;

public class SpecialOrderItem : MonoBehaviour
{
    public void UpdateItem(SpecialOrder specialOrder, bool flag) { }
    public void UpdateItem(bool flag) { }
    public void DisplayDecorations(bool display) { }
    public void ShowCompletionStar() { }
}
