using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Non-generic view bound to AddIngredientsRecipeStep.
/// </summary>
public class AddIngredientsStepView : AddIngredientsStepView<AddIngredientsRecipeStep>
{
}

/// <summary>
/// View for a step where the player drags ingredients into the step's bowl; the step finishes once
/// every ingredient object has finished its animation.
/// </summary>
public class AddIngredientsStepView<T> : RecipeStepView<T> where T : AddIngredientsRecipeStep
{
	// Constants.
	protected const float ITEM_ANIMATION_VELOCITY = 850.0f; // In pixels per second.
	protected const float PERCENTAGE_TO_PLAY_TIP_VO = 0.5f;
	
	public const string EVENT_ON_INGREDIENT_READY_TO_POUR = "ON_INGREDIENT_READY_TO_POUR";

	// Object References.	
	public AddIngredientsSceneSetup[] m_SceneSetups;
	protected Bowl m_Bowl;

	protected List<IngredientObject> m_IngredientObjects = new List<IngredientObject>();
	
	// Whether or not to display ingredient on the right.
	public bool m_DisplayIngredientOnRight = true;

	// Number of ingredients that finished their animation and were hidden.
	protected int m_IngredientsHidden = 0;	

	protected IngredientObject m_UniqueSelectedIngredientObject = null;

	protected AddIngredientsSceneSetup SceneSetup
	{
		get
		{
			// Indexes m_SceneSetups by the step's index with no bounds check, so recipe data must
			// keep SceneSetupIndex below m_SceneSetups.Length.
			return m_RecipeStep != null ? m_SceneSetups[m_RecipeStep.SceneSetupIndex] : null;
		}
	}
	
	public Bowl BowlInView
	{
		get
		{
			return m_Bowl;
		}
	}

	#region MonoBehaviour override
	
	// Use this for initialization
	protected override void Awake()
	{
		// The base Awake runs first, before the positioner velocity is set here.
		base.Awake();
		
		// Setup the ItemPositioner parameters.
		m_ItemPositionner.m_ItemMovementVelocity = ITEM_ANIMATION_VELOCITY;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Delete the holder for Ingredient	
		if (m_IngredientObjects != null)
		{
			foreach( IngredientObject item in m_IngredientObjects )
			{
				if (item != null)
				{
					GameObject.Destroy(item.gameObject);					
				}
			}
			
			m_IngredientObjects.Clear();
			// Nulling the list lets StartClosingSequence skip ingredients after destruction, since
			// it checks for null.
			m_IngredientObjects = null;
		}

		m_UniqueSelectedIngredientObject = null;
	}
	
	#endregion

	#region RecipeSetupView methods

	public override void LoadStep()
	{
		base.LoadStep();

		if (m_RecipeStep != null)
		{
			// Only Enable the current set up
			for (int i = 0; i < m_SceneSetups.Length; ++i)
			{
				// Exactly one setup is active: the one at SceneSetupIndex. All the others are
				// turned off.
				m_SceneSetups[i].gameObject.SetActive(i == m_RecipeStep.SceneSetupIndex);
			}

			// Grab the bowl in the recipe.
			m_Bowl = RecipeManager.Instance.BowlsInRecipe[RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl(string.Empty)] as Bowl;

			// Loop over all the ingredients in the recipe step.
			foreach(string key in m_RecipeStep.ToAddIngredientsList.Keys)
			{
				// Ingredients measured in UNIT are created once per unit, so a quantity of 3 gives
				// three objects. Other units give a single object.
				CreateIngredientFromXml(key);
			}

			// Now load the ingredient from the parameters given (if any).
			LoadIngredientFromParameters();

			// Now reposition the ingredients.
			SceneSetup.m_IngredientPositioner.ForceUpdatePosition();

			// Every object starts inactive and draggable; InitIngredients activates them when the
			// step starts.
			for( int i = 0; i < m_IngredientObjects.Count; ++i)
			{
				// Make sure they are inactive.
				m_IngredientObjects[i].IsActive = false;
				m_IngredientObjects[i].RegisterObserver(this);
				m_IngredientObjects[i].m_TouchableObject.IsDraggable = true;
			}
		}
	}

	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		if (subject is IngredientObject)
		{
			IngredientObject ingredient = subject as IngredientObject;
			if (args is IngredientObject.eIngredientObjectEvent)
			{
				switch ((IngredientObject.eIngredientObjectEvent)args)
				{
					case IngredientObject.eIngredientObjectEvent.DRAG_BEGAN:
					{
						// Subscribed here and removed again on BACK_TO_IDLE or SEQUENCE_FINISHED,
						// so a single drag does not add the handler twice.
						ingredient.m_OnAnimationOver += OnIngredientAnimationOver;
						if ( ingredient.TouchableObject.IsUniqueSelectable )
						{
							OnUniqueIngredientObjectDragged(ingredient);
						}
						InactivityManager.Instance.StopAllInactivityObjects();
					}
					break;
					case IngredientObject.eIngredientObjectEvent.BACK_TO_IDLE:
					{
						ingredient.m_OnAnimationOver -= OnIngredientAnimationOver;
						
						// Only the uniquely selected ingredient re-enables the others. Items in
						// state NONE stay inactive, and items with no state are re-enabled.
						if ( m_UniqueSelectedIngredientObject != null && m_UniqueSelectedIngredientObject == ingredient )
						{
							IngredientObject.eIngredientObjectState? state;
							foreach( IngredientObject item in m_IngredientObjects )
							{
								if ( item != m_UniqueSelectedIngredientObject )
								{
									state = item.CurrentState;
									if ( state != IngredientObject.eIngredientObjectState.NONE || state == null )
									{
										item.IsActive = true;
									}
								}
							}
						}
					}
					break;
					case IngredientObject.eIngredientObjectEvent.SEQUENCE_FINISHED:
					{
						// Same handling as BACK_TO_IDLE: unhook the handler and re-enable the
						// other ingredients.
						ingredient.m_OnAnimationOver -= OnIngredientAnimationOver;
						
						if ( m_UniqueSelectedIngredientObject != null && m_UniqueSelectedIngredientObject == ingredient )
						{
							IngredientObject.eIngredientObjectState? state;
							foreach( IngredientObject item in m_IngredientObjects )
							{
								if ( item != m_UniqueSelectedIngredientObject )
								{
									state = item.CurrentState;
									if ( state != IngredientObject.eIngredientObjectState.NONE || state == null )
									{
										item.IsActive = true;
									}
								}
							}
						}
					}
					break;
					case IngredientObject.eIngredientObjectEvent.DRAG_SUCCESSFUL:
					{
						// Fires for every successful drag. Listeners decide what to do with the
						// pour.
						SendEvent(EVENT_ON_INGREDIENT_READY_TO_POUR, ingredient);
					}
					break;
				}
			}
		}
	}

	#endregion

	#region Loading

	protected virtual void LoadIngredientFromParameters()
	{
		if( m_RecipeStep.StepParameters != null && m_RecipeStep.StepParameters.ContainsKey("Ingredient") )
		{
			// The "Ingredient" parameter must hold a RecipeIngredient, otherwise this cast throws.
			RecipeIngredient recipeIngredient = (RecipeIngredient)m_RecipeStep.StepParameters["Ingredient"];

			IngredientObject item = null;

			if( RecipeManager.Instance.PersistantIngredients.ContainsKey( recipeIngredient.IngredientType ) )
			{
				item = RecipeManager.Instance.PersistantIngredients[ recipeIngredient.IngredientType ];
				// A persistent ingredient is reused rather than instantiated; SetupIngredient
				// still adds it to this view's list.
				SetupIngredient( item );
			}
			else
			{
				item = LoadIngredients( recipeIngredient );
			}
			
			// If this is a brand new ingredient, add it to the ingredient list of the recipe.
			// This way the view doesn't reload it when changing recipes.
			if( !m_RecipeStep.ToAddIngredientsList.ContainsKey(recipeIngredient.IngredientType))
			{
				// Keyed by type, so the same type is added only once, even when it is given again.
				m_RecipeStep.ToAddIngredientsList.Add(item.RecipeIngredient.IngredientType, item.RecipeIngredient);
			}

			// Add this ingredient to the total recipe ingredient count.
			RecipeManager.Instance.AddIngredientToRecipe(item.RecipeIngredient.IngredientType, item.RecipeIngredient.Quantity, item.RecipeIngredient.QuantityUnit );
		}
	}

	#endregion

	#region IRecipeStepView override

	protected override void OnStepStarted()
	{
		base.OnStepStarted();

		// InitIngredients runs after the base start, so ingredients are activated once the step is
		// live.
		InitIngredients();
	}

	protected virtual void InitIngredients()   
	{
		// Reset Inactivity timer.
		InactivityManager.Instance.StartInactivityObject();

		// Activate the ingredients.
		SetIngredientsActive(true);

		// Ingredients flagged to do so move straight to the bowl.
		foreach(IngredientObject item in m_IngredientObjects )
		{
			if( item.m_MoveToAnchorOnStart )
			{
				// Auto-moving items are deactivated so the player cannot drag them while they
				// travel.
				item.IsActive = false;
				item.MoveToAnchorPosition(m_Bowl.m_AddIngredientAnchor);
				item.m_OnAnimationOver += OnIngredientAnimationOver;

				InactivityManager.Instance.StopAllInactivityObjects();
			}
		}
	}

	protected virtual void OnUniqueIngredientObjectDragged( IngredientObject ingredientObject )
	{
		m_UniqueSelectedIngredientObject = ingredientObject;

		// Deactivate all the other ingredients.
		foreach(IngredientObject item in m_IngredientObjects )
		{
			if ( item != m_UniqueSelectedIngredientObject )
			{
				item.IsActive = false;
			}
		}
	}
	
	protected virtual void SetIngredientsActive( bool isActive )
	{
		for(int i = 0; i < m_IngredientObjects.Count; ++i)
		{
			m_IngredientObjects[i].IsActive = isActive;
		}
	}

	protected override void StartOpeningSequence()
	{
		//register objects with ItemPositionner and setup the start/stop animations

		//ingredients will start of screen and end up with added order
		foreach(IngredientObject item in m_IngredientObjects )
		{
			// Items that come from the step parameters sit exactly on the anchor. Items loaded
			// from XML keep their local offset from it.
			if( m_RecipeStep.StepParameters == null || !m_RecipeStep.StepParameters.ContainsValue(item.RecipeIngredient) )
			{
				RegisterRecipeItem(item, SceneSetup.m_IngredientAnchor.position + item.transform.localPosition, SceneSetup.m_IngredientAnchor.localScale, !m_DisplayIngredientOnRight, true);
			}
			else
			{
				RegisterRecipeItem(item, SceneSetup.m_IngredientAnchor.position, SceneSetup.m_IngredientAnchor.localScale, !m_DisplayIngredientOnRight, true);
			}
		}

		if( SceneSetup.m_SlideBowlInOut )
		{
			// The last argument picks whether the bowl slides in and out or stays in place.
			RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, true);
		}
		else
		{
			RegisterRecipeItem(m_Bowl, SceneSetup.m_BowlAnchor.position, SceneSetup.m_BowlAnchor.localScale, true, false);
		}

		base.StartOpeningSequence();
	}
	
	protected override void OnDisplayCompleted()
	{
		base.OnDisplayCompleted();

		// Activate the inactivity manager
		InactivityManager.Instance.ClearList();
		foreach(IngredientObject item in m_IngredientObjects )
		{
			InactivityManager.Instance.AddInactivityObject(item.gameObject);
		}
	}

	protected override void StartClosingSequence()
	{
		if (m_IngredientObjects!=null)
		{
			// Deactive ingredients.
			for(int i = 0; i < m_IngredientObjects.Count; ++i)
			{
				if (m_IngredientObjects[i] != null)
				{
					m_IngredientObjects[i].IsActive = false;
				}
			}
		}
		
		base.StartClosingSequence();
	}
	
	protected override void Reset()
	{
		base.Reset();

		// Remove the added ingredients and restore the initial quantities
		RemoveIngredientsFromBowl();
		RemoveParameterIngredients();
		ResetIngredientsQuantities();
	}

	protected virtual void OnIngredientAnimationOver(IngredientObject ingredientObject)
	{
		// Counts every finished animation. When the count reaches the number of objects, the step
		// finishes, so an item that finishes twice would make it finish early.
		m_IngredientsHidden++;

		// Remove inactivity object.
		InactivityManager.Instance.RemoveInactivityObject(ingredientObject.gameObject);

		// Finish the step once all ingredients are hidden
		if(m_IngredientsHidden >= m_IngredientObjects.Count)
		{
			OnStepFinish();
		}
		else
		{
			//Reset Inactivity timer.
			InactivityManager.Instance.StartInactivityObject();
			
			//hide ingredient
			m_ItemPositionner.HideSingleItem(ingredientObject);
		}
	}
	
	#endregion

	#region AddIngredienView auxiliar methods

	protected virtual void LoadIngredientPerUnit( RecipeIngredient ingredient )
	{
		// Quantity is compared as a loop bound, so a fractional quantity such as 2.5 creates 3
		// objects.
		for( int i = 0; i < ingredient.Quantity; ++i )
		{
			LoadIngredients( ingredient );
		}
	}
	
	protected virtual IngredientObject LoadIngredients( RecipeIngredient recipeIngredient )
	{
		// Make fresh copy.
		IngredientObject item = RecipeAssetsLoader.LoadAssetItem<IngredientObject>(recipeIngredient.IngredientType, string.Empty);
		item.InitIngredient(recipeIngredient);
		
		// Make item child of ingredient holder.
		item.transform.parent = SceneSetup.m_IngredientPositioner.transform;
		// The object is placed at the holder's origin and hidden; the positioner places it later
		// via ForceUpdatePosition.
		item.transform.localPosition = Vector3.zero;
		
		// Disable so it's out of view.
		item.gameObject.SetActive(false);
		
		// Extra setup.
		SetupIngredient(item);
		
		// Register with ItemPositioner.
		SceneSetup.m_IngredientPositioner.AddIngredient(item.gameObject);

		return item;
	}
	
	// Cancel touches when we go to background
	protected virtual void OnApplicationFocus(bool focused)
	{
		if(!focused)
		{
			// Cancelling touches on focus loss keeps a drag from staying stuck when the app
			// resumes.
			TouchManager.Instance.CancelAllTouches();
		}	
	}

	protected virtual void CreateIngredientFromXml( string ingredientType )
	{
		RecipeIngredient ingredient = m_RecipeStep.ToAddIngredientsList[ingredientType];

		if( ingredient.QuantityUnit == BakingEnums.eIngredientUnit.UNIT )
		{
			LoadIngredientPerUnit( ingredient );
		}
		else
		{
			LoadIngredients(ingredient);
		}
	}
	
	protected virtual void SetupIngredient(IngredientObject ingredientObject)
	{
		// SetupIngredient needs m_Bowl to be assigned already, which LoadStep does before it
		// creates any ingredients.
		ingredientObject.SetIngredientParameters(m_Bowl, m_RecipeStep, false);
		m_IngredientObjects.Add(ingredientObject);
	}
	
	protected virtual void ResetIngredientsQuantities()
	{
		if (m_RecipeStep != null)
		{
			foreach (string key in m_RecipeStep.ToAddIngredientsList.Keys)
			{
				m_RecipeStep.ToAddIngredientsList[key].Quantity = m_RecipeStep.ToAddIngredientsList[key].InitialQuantity;
			}
		}
	}

	// Remove any ingredients that may have been loaded from the parameters.
	protected virtual void RemoveParameterIngredients()
	{
		if( m_RecipeStep.StepParameters != null && m_RecipeStep.StepParameters.ContainsKey("Ingredient") )
		{
			string ingredientType = ((RecipeIngredient)m_RecipeStep.StepParameters["Ingredient"]).IngredientType;

			// Remove the ingredient from the recipe manager.
			RecipeManager.Instance.RemoveIngredientFromRecipe( ingredientType, m_RecipeStep.ToAddIngredientsList[ingredientType].InitialQuantity );
			
			// Remove ingredient from recipe step. This was the ingredient given in the parameters.
			m_RecipeStep.ToAddIngredientsList.Remove(ingredientType);
		}
	}

	protected virtual void RemoveIngredientsFromBowl()
	{
		if (m_RecipeStep != null)
		{
			if (m_Bowl == null)
			{
				// Reset can run before LoadStep has set the bowl, so the bowl is looked up again
				// here.
				m_Bowl = RecipeManager.Instance.BowlsInRecipe[RecipeManager.Instance.GetCurrentRecipeStep().RecipeStepBowl(string.Empty)] as Bowl;
			}

			foreach(RecipeIngredient ingredient in m_RecipeStep.AddedIngredientsForInstruction.Values)
			{
				// A negative quantity undoes what the player added to the bowl during this step.
				m_Bowl.AddIngredient(ingredient.IngredientType, -ingredient.Quantity, false);
			}
			
			m_RecipeStep.AddedIngredientsForInstruction.Clear();
		}
	}
	
	#endregion
}
