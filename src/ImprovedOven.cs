/*
 * Oven variant whose Init raises the heating rate to 0.45 per second, about 1.8 times the base
 * rate.
 */
using UnityEngine;

public class ImprovedOven : Oven {

	protected const float IMPROVED_TEMPERATURE_SPEED_PER_UPDATE = 0.45f;
	
	public override void Init(RecipeItem dessert) {
		
		base.Init(dessert);
		
		m_TemperatureSpeedPerUpdate = IMPROVED_TEMPERATURE_SPEED_PER_UPDATE;
	}
}
