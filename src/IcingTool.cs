using UnityEngine;

/// <summary>
/// Icing tool with no behaviour beyond RevealingTool.
/// </summary>
public class IcingTool : RevealingTool
{
}
