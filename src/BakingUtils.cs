using System;
using System.Collections.Generic;
using UnityEngine;

public static class BakingUtils
{
    public static float GetHeightExtent(GameObject obj) { throw new NotImplementedException(); }
    public static Transform FindTransformInHierarchy(Transform root, string name) { throw new NotImplementedException(); }
}
