using System;
using System.Collections.Generic;
using UnityEngine;

public class ViewComponent
{
    public void StartClosingSequence() { }
}
