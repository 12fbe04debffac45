/// <summary>
/// Something poured by tilting the device: PouringTilt begins the pour every frame the device is
/// tilted past its threshold and pauses it every frame it is not.
/// </summary>
public interface IPouring
{
    void BeginPouring();
    void PausePouring();
    bool IsPouring();
}
