/// <summary>
/// The blast freezer: a freezer that chills faster (the improved appliance of the freezer family).
/// </summary>
public class BlasterFreezer : Freezer
{
    protected const float BLASTER_TEMPERATURE_SPEED_PER_UPDATE = 0.45f;

    public override void Init(RecipeItem dessert)
    {
        // Base Init runs first so the blaster speed replaces whatever value it sets.
        base.Init(dessert);

        m_TemperatureSpeedPerUpdate = BLASTER_TEMPERATURE_SPEED_PER_UPDATE;
    }
}
