/// <summary>
/// Oven subtype with no behavior of its own beyond Oven.
/// </summary>
public class FreezerRustic : Oven
{
}
