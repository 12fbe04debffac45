using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppStoreController
{
    public static InAppStoreController Instance { get { throw new NotImplementedException(); } }
    public bool HasUserPurchasedProducts() { throw new NotImplementedException(); }
    public void RestoreButtonPressed() { }
}
