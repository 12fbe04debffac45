using System;
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    public static void ShowSpinner(bool show) { }
}
