using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class EatRecipeStep : RecipeStep
{
    public EatRecipeStep(SecurityElement child) : base(child) { }
}
