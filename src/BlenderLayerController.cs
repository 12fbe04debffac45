using System;
using System.Collections.Generic;
using UnityEngine;

public class BlenderLayerController
{
    public bool IsExceedingOnAdd(float layerHeight) { throw new NotImplementedException(); }
}
