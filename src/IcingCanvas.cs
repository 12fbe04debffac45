/// <summary>
/// Revealing canvas used for icing, with no behavior of its own.
/// </summary>
public class IcingCanvas : RevealingCanvas {
    
}
