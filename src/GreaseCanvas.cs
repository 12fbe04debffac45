/// <summary>
/// Revealing canvas used for greasing; adds nothing to RevealingCanvas.
/// </summary>
public class GreaseCanvas : RevealingCanvas
{
}
