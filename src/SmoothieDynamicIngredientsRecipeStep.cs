using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class SmoothieDynamicIngredientsRecipeStep : AddDynamicIngredientsRecipeStep
{
    public SmoothieDynamicIngredientsRecipeStep(SecurityElement child) : base(child) { }
}
