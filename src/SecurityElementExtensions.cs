using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// Extension used as ingredientsNodes.GetElementsByTagName("ingredient") on System.Security.SecurityElement
/// (no such member exists on SecurityElement). Must be reachable without extra usings.
public static class SecurityElementExtensions
{
    public static ArrayList GetElementsByTagName(this SecurityElement element, string tag) { throw new NotImplementedException(); }
}
