using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// Extension used as color.Lighten(x) / color.Darken(x) from files that only import UnityEngine,
/// so it must live in the global (or UnityEngine) namespace.
public static class ColorExtensions
{
    public static Color Lighten(this Color color, float amount) { throw new NotImplementedException(); }
    public static Color Darken(this Color color, float amount) { throw new NotImplementedException(); }
}
