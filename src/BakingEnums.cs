using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class BakingEnums
{
    public enum eIngredientUnit
    {
        UNIT,
    }

    public enum eDessertTypes
    {
        CAKE_POPS,
        CANDY_APPLE,
        CRISPY_SQUARES,
        FRUIT_POPS,
        SMOOTHIE,
    }

    public static string AssetNameToEnum(string assetName) { throw new NotImplementedException(); }
}
