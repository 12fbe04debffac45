/// <summary>
/// Scene setup for greasing; uses RevealingSceneSetup unchanged.
/// </summary>
public class GreaseSceneSetup : RevealingSceneSetup
{
}
