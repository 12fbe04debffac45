using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

public class SmoothieTransferRecipeStep : BowlTransferRecipeStep
{
    public SmoothieTransferRecipeStep(SecurityElement child) : base(child) { }
}
