using System;
using System.Collections.Generic;
using UnityEngine;

public static class LockableItem
{
    public static bool IsItemUnlocked(string itemKey) { throw new NotImplementedException(); }
}
