using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class PayoffRecipeStep : RecipeStep
{
    public PayoffRecipeStep(SecurityElement child) : base(child) { }
    public SpecialOrder CompletedSpecialOrder { get { throw new NotImplementedException(); } set { } }
}
