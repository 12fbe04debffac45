using UnityEngine;

/// <summary>
/// Non-generic view bound to AssemblingRecipeStep.
/// </summary>
public class AssemblingStepView : AssemblingStepView<AssemblingRecipeStep>
{
}
