using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class AddDynamicIngredientsRecipeStep : AddIngredientsRecipeStep
{
    public AddDynamicIngredientsRecipeStep(SecurityElement child) : base(child) { }
}
