using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Non-generic form bound to the standard choose-ingredient step.
/// </summary>
public class ChooseIngredientStepView : ChooseIngredientStepView<ChooseIngredientRecipeStep>
{
}

/// <summary>
/// Choose step: the step's ingredients to choose stand at the scene setup's anchors and the bowl at
/// its anchor. The player drags one of them into the bowl; it goes into the bowl and into the
/// recipe, and the step finishes.
/// </summary>
public class ChooseIngredientStepView<T> : RecipeStepView<T> where T : ChooseIngredientRecipeStep
{
	#region Members

	public ChooseIngredientSceneSetup[] m_SceneSetups;

	protected Bowl m_Bowl;
	protected List<IngredientObject> m_IngredientObjects = new List<IngredientObject>();

	/// <summary>
	/// The ingredient the player put into the bowl, once it is in.
	/// </summary>
	protected IngredientObject m_ChosenIngredientObject;

	#endregion

	#region Properties

	/// <summary>
	/// The scene setup at the step's index, which must be within m_SceneSetups; null until a step is
	/// set.
	/// </summary>
	protected ChooseIngredientSceneSetup SceneSetup
	{
		get
		{
			return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null;
		}
	}

	#endregion

	#region MonoBehaviour

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (m_IngredientObjects != null)
		{
			foreach (IngredientObject item in m_IngredientObjects)
			{
				if (item != null)
				{
					Destroy(item.gameObject);
				}
			}
			m_IngredientObjects.Clear();
			m_IngredientObjects = null;
		}

		m_ChosenIngredientObject = null;
		m_Bowl = null;
	}

	#endregion

	#region RecipeStepView

	/// <summary>
	/// Activates the step's scene setup, finds the step's bowl and loads one ingredient object for
	/// each ingredient to choose, inactive until the step starts.
	/// </summary>
	public override void LoadStep()
	{
		base.LoadStep();

		if (m_RecipeStep != null)
		{
			for (int i = 0; i < m_SceneSetups.Length; ++i)
			{
				m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex);
			}

			m_Bowl = RecipeManager.Instance.BowlsInRecipe[RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl(string.Empty)] as Bowl;

			foreach (RecipeIngredient recipeIngredient in m_RecipeStep.ToChooseIngredientsList.Values)
			{
				IngredientObject item = RecipeAssetsLoader.LoadAssetItem<IngredientObject>(recipeIngredient.IngredientType, string.Empty);
				item.InitIngredient(recipeIngredient);
				item.transform.parent = transform;
				item.gameObject.SetActive(false);

				// The chosen ingredient belongs to no add step.
				item.SetIngredientParameters(m_Bowl, null, false);
				item.IsActive = false;
				item.m_TouchableObject.IsDraggable = true;
				item.RegisterObserver(this);

				m_IngredientObjects.Add(item);
			}
		}
	}

	/// <summary>
	/// The i-th ingredient comes to the scene setup's i-th ingredient anchor, the bowl to its anchor.
	/// </summary>
	protected override void StartOpeningSequence()
	{
		for (int i = 0; i < m_IngredientObjects.Count; ++i)
		{
			Transform anchor = SceneSetup.m_IngredientAnchors[i];
			RegisterRecipeItem(m_IngredientObjects[i], anchor.position, anchor.localScale, false, true);
		}

		RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, true);

		base.StartOpeningSequence();
	}

	protected override void OnStepStarted()
	{
		base.OnStepStarted();

		SetIngredientsActive(true);

		InactivityManager.Instance.ClearList();
		foreach (IngredientObject item in m_IngredientObjects)
		{
			InactivityManager.Instance.AddInactivityObject(item.gameObject);
		}
		InactivityManager.Instance.StartInactivityObject();
	}

	protected override void StartClosingSequence()
	{
		if (m_IngredientObjects != null)
		{
			SetIngredientsActive(false);
		}

		base.StartClosingSequence();
	}

	/// <summary>
	/// Going back takes the chosen ingredient out of the bowl and of the recipe.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();

		if (m_ChosenIngredientObject != null)
		{
			string ingredientType = m_ChosenIngredientObject.RecipeIngredient.IngredientType;
			float quantity = GetQuantity(m_ChosenIngredientObject.RecipeIngredient);

			m_Bowl.AddIngredient(ingredientType, -quantity, false);
			RecipeManager.Instance.RemoveIngredientFromRecipe(ingredientType, quantity);
			m_RecipeStep.RemoveItem(ingredientType, quantity);

			m_ChosenIngredientObject = null;
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (subject is IngredientObject && args is IngredientObject.eIngredientObjectEvent)
		{
			IngredientObject ingredient = subject as IngredientObject;
			switch ((IngredientObject.eIngredientObjectEvent)args)
			{
				case IngredientObject.eIngredientObjectEvent.DRAG_BEGAN:
					// One ingredient at a time.
					ingredient.m_OnAnimationOver -= OnIngredientChosen;
					ingredient.m_OnAnimationOver += OnIngredientChosen;
					SetOthersActive(ingredient, false);
					InactivityManager.Instance.StopAllInactivityObjects();
					break;

				case IngredientObject.eIngredientObjectEvent.BACK_TO_IDLE:
					ingredient.m_OnAnimationOver -= OnIngredientChosen;
					SetOthersActive(ingredient, true);
					InactivityManager.Instance.StartInactivityObject();
					break;
			}
		}
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// The chosen ingredient is in the bowl and the recipe (it put itself there): it counts in the
	/// step's items, and the step finishes.
	/// </summary>
	protected virtual void OnIngredientChosen(IngredientObject ingredientObject)
	{
		ingredientObject.m_OnAnimationOver -= OnIngredientChosen;
		m_ChosenIngredientObject = ingredientObject;

		RecipeIngredient recipeIngredient = ingredientObject.RecipeIngredient;
		float quantity = GetQuantity(recipeIngredient);
		m_RecipeStep.AddItem(recipeIngredient.IngredientType, quantity);

		InactivityManager.Instance.StopAllInactivityObjects();
		OnStepFinish();
	}

	protected virtual void SetIngredientsActive(bool isActive)
	{
		foreach (IngredientObject item in m_IngredientObjects)
		{
			if (item != null)
			{
				item.IsActive = isActive;
			}
		}
	}

	protected virtual void SetOthersActive(IngredientObject ingredient, bool isActive)
	{
		foreach (IngredientObject item in m_IngredientObjects)
		{
			if (item != ingredient)
			{
				item.IsActive = isActive;
			}
		}
	}

	/// <summary>
	/// Quantity an ingredient object puts into the bowl: one for an ingredient counted in units,
	/// its quantity otherwise.
	/// </summary>
	protected static float GetQuantity(RecipeIngredient recipeIngredient)
	{
		return (recipeIngredient.QuantityUnit == BakingEnums.eIngredientUnit.UNIT) ? 1f : recipeIngredient.Quantity;
	}

	#endregion
}
