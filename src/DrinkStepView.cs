using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Binds the drink view to drink recipe steps without further behavior.
/// </summary>
public class DrinkStepView : DrinkStepView<DrinkRecipeStep>
{
}

/// <summary>
/// Drink step: the player drinks the step's dessert until it is empty. Holding a finger on the drink
/// sips it: its liquid goes down at m_DrinkingSpeed (share of the content per second) with the sip
/// sound looping, and stops when the finger is lifted. When the drink is empty the step finishes.
/// </summary>
public class DrinkStepView<T> : RecipeStepView<T>, ITouchable where T : DrinkRecipeStep
{
	#region Constants
	protected const string DRINKING_SFX_TAG = "Drinking";
	#endregion

	#region Public variables
	public Transform m_DessertAnchor;
	public AudioClip m_DrinkingLoopSFX;

	/// <summary>
	/// Share of the drink sipped per second of holding.
	/// </summary>
	public float m_DrinkingSpeed = 0.25f;
	#endregion

	#region Protected variables
	protected RecipeItem m_Dessert;
	protected DynamicLiquidMixture m_Mixture;
	protected bool m_IsDrinkingEnabled;
	protected bool m_IsDrinking;
	#endregion

	#region Private variables
	private TouchableComponent m_TouchableComponent;
	#endregion

	#region MonoBehaviour
	protected override void OnDestroy()
	{
		base.OnDestroy();

		UnregisterTouch();
		m_Dessert = null;
		m_Mixture = null;
	}

	/// <summary>
	/// Sips while the drink is held; an empty drink finishes the step.
	/// </summary>
	protected override void Update()
	{
		base.Update();

		if (!m_IsDrinking || PauseManager.Instance.IsPaused)
		{
			return;
		}

		float ratio = Mathf.Clamp01(m_Mixture.CurrentMixtureRatio - m_DrinkingSpeed * Time.deltaTime);
		m_Mixture.SetMixtureRatio(ratio);
		if (ratio <= 0f)
		{
			OnDrinkEmpty();
		}
	}
	#endregion

	#region Step
	/// <summary>
	/// The step's dessert, or else its bowl (looked up among the recipe's items), is shown at the dessert anchor.
	/// </summary>
	protected override void OnStepViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnStepViewLoaded(parameters);

		m_Dessert = RecipeManager.Instance.GetRecipeItem(m_RecipeStep.RecipeStepDessert(m_RecipeStep.RecipeStepBowl()));
		RegisterRecipeItem(m_Dessert, m_DessertAnchor.position, m_DessertAnchor.localScale);
	}

	protected override void OnStepStarted()
	{
		base.OnStepStarted();

		// Looked up once the drink is shown (lookups skip inactive objects).
		m_Mixture = m_Dessert.GetComponentInChildren<DynamicLiquidMixture>();
		m_IsDrinkingEnabled = true;
		if (m_TouchableComponent == null)
		{
			m_TouchableComponent = new TouchableComponent(this);
			m_TouchableComponent.RegisterTouchComponent(TouchHandler.Priority.Medium);
			m_TouchableComponent.getTouchHandler().m_swallowsTouches = true;
		}
	}

	protected override void OnStepChanged()
	{
		base.OnStepChanged();

		StopDrinking();
		m_IsDrinkingEnabled = false;
		UnregisterTouch();
	}

	/// <summary>
	/// Coming back to the step fills the drink again.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();

		StopDrinking();
		if (m_Mixture != null)
		{
			m_Mixture.SetMixtureRatio(1f);
		}
	}

	/// <summary>
	/// The last sip: the step finishes.
	/// </summary>
	protected virtual void OnDrinkEmpty()
	{
		StopDrinking();
		m_IsDrinkingEnabled = false;
		OnStepFinish();
	}
	#endregion

	#region ITouchable
	/// <summary>
	/// A touch on the drink starts sipping.
	/// </summary>
	public bool OnTouchBegan(TouchEvent evt)
	{
		if (!m_IsDrinkingEnabled || m_Mixture.CurrentMixtureRatio <= 0f)
		{
			return false;
		}

		Vector3 position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(new Vector3(evt.position.x, evt.position.y, 0f));
		Bounds bounds = m_Dessert.GetComponentInChildren<Collider>().bounds;
		if (position.x < bounds.min.x || position.x > bounds.max.x || position.y < bounds.min.y || position.y > bounds.max.y)
		{
			return false;
		}

		m_IsDrinking = true;
		if (m_DrinkingLoopSFX != null)
		{
			AudioManager.Instance.PlayLoopingSFX(DRINKING_SFX_TAG, m_DrinkingLoopSFX, 1f, false);
		}
		return true;
	}

	public void OnTouchMoved(TouchEvent evt)
	{
	}

	/// <summary>
	/// Lifting the finger stops sipping.
	/// </summary>
	public void OnTouchEnded(TouchEvent evt)
	{
		StopDrinking();
	}
	#endregion

	#region Private methods
	private void StopDrinking()
	{
		if (m_IsDrinking && m_DrinkingLoopSFX != null && !AudioManager.IsInstanceNull)
		{
			AudioManager.Instance.StopLoopingSFX(DRINKING_SFX_TAG, false);
		}
		m_IsDrinking = false;
	}

	private void UnregisterTouch()
	{
		if (m_TouchableComponent != null)
		{
			m_TouchableComponent.UnregisterTouchComponent();
			m_TouchableComponent = null;
		}
	}
	#endregion
}
