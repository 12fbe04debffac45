using System;
using System.Collections.Generic;
using UnityEngine;

public class ApplianceTool : RecipeItem
{
    public virtual void EnableAppliance(bool enable) { }
}
