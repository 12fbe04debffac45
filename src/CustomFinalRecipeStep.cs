using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class CustomFinalRecipeStep : FinalRecipeStep
{
    public CustomFinalRecipeStep(SecurityElement child) : base(child) { }
}
