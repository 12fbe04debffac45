using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameEnums
{
    public static string AssetNameToEnum(string assetName) { throw new NotImplementedException(); }
    public static string EnumToAssetName(string enumName) { throw new NotImplementedException(); }
}
