/// <summary>
/// Freezer whose Init replaces the base temperature speed per update with 0.45.
/// </summary>
public class ImprovedFreezerRustic : FreezerRustic
{
	protected const float IMPROVED_TEMPERATURE_SPEED_PER_UPDATE = 0.45f;

	public override void Init(RecipeItem dessert)
	{
		base.Init(dessert);
		
		m_TemperatureSpeedPerUpdate = IMPROVED_TEMPERATURE_SPEED_PER_UPDATE;
	}
}
