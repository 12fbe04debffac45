using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An ingredient the player drags into the step's bowl. Dragged inside the bowl's zone (the bowl's
/// collider), it moves to the bowl's add anchor and adds itself there the way its subclass defines
/// (taps, tilting the device); dropped outside, it goes back where it was. Once added it goes back
/// and its sequence is over.
/// </summary>
public class IngredientObject : RecipeItem
{
    public enum eIngredientObjectEvent
    {
        DRAG_BEGAN,
        BACK_TO_IDLE,
        SEQUENCE_FINISHED,
        DRAG_SUCCESSFUL,
    }

    public enum eIngredientObjectState
    {
        NONE,
        IDLE,
        DRAGGED,
        ADD_INGREDIENTS,
        HIDING,
    }

    #region Constants

    /// <summary>
    /// Seconds the add animation pours, unless a subclass sets its own.
    /// </summary>
    protected const float ADD_INGREDIENT_DURATION = 1.0f;

    /// <summary>
    /// Speed of the object's own moves (to the bowl, back to its place), in pixels per second.
    /// </summary>
    protected const float MOVEMENT_VELOCITY = 850.0f;

    #endregion

    #region Members

    /// <summary>
    /// Called once the object's whole sequence (add and return) is over.
    /// </summary>
    public Action<IngredientObject> m_OnAnimationOver;
    public TouchableObject m_TouchableObject;

    protected eIngredientObjectState m_CurrentState = eIngredientObjectState.NONE;
    protected Bowl m_Bowl;
    protected RecipeIngredient m_RecipeIngredient;
    protected string m_IngredientType;
    protected IngredientAnimation m_IngredientAnimation;
    protected float m_CurrentAddIngredientDuration = ADD_INGREDIENT_DURATION;

    /// <summary>
    /// The step the ingredient is added in, null when it belongs to no add step.
    /// </summary>
    protected AddIngredientsRecipeStep m_RecipeStep;
    protected bool m_IsTransfer;
    protected bool m_IsActive;

    /// <summary>
    /// Quantity this object has put into the bowl so far.
    /// </summary>
    protected float m_AddedQuantity;

    /// <summary>
    /// Where the object rests before it is dragged, and where it goes back to.
    /// </summary>
    protected Vector3 m_IdlePosition;
    protected bool m_IsMovingToContainer;

    /// <summary>
    /// Whether the current touch is the one dragging the object.
    /// </summary>
    protected bool m_IsDragTouch;
    protected bool m_IsObservingTouches;

    #endregion

    #region Properties

    public TouchableObject TouchableObject
    {
        get { return m_TouchableObject; }
    }

    public eIngredientObjectState CurrentState
    {
        get { return m_CurrentState; }
    }

    /// <summary>
    /// Whether the player can touch the object.
    /// </summary>
    public bool IsActive
    {
        set
        {
            m_IsActive = value;
            if (m_TouchableObject != null)
            {
                m_TouchableObject.IsActive = value;
            }
        }
    }

    public RecipeIngredient RecipeIngredient
    {
        get { return m_RecipeIngredient; }
    }

    /// <summary>
    /// Seconds the add animation pours.
    /// </summary>
    internal float AddIngredientDuration
    {
        get { return m_CurrentAddIngredientDuration; }
    }

    #endregion

    #region MonoBehaviour

    protected virtual void Update()
    {
        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        if (m_IngredientAnimation != null)
        {
            m_IngredientAnimation.Update(Time.deltaTime);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_TouchableObject != null && m_IsObservingTouches)
        {
            m_TouchableObject.UnregisterObserver(this);
        }
        m_IsObservingTouches = false;
        m_OnAnimationOver = null;
        m_IngredientAnimation = null;
        m_Bowl = null;
        m_RecipeStep = null;
    }

    #endregion

    #region RecipeItem

    /// <summary>
    /// The player can no longer touch the object once the step changes.
    /// </summary>
    public override void OnStepChange()
    {
        base.OnStepChange();

        IsActive = false;
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (subject is TouchableObject && (TouchableObject)subject == m_TouchableObject && args is TouchableComponent.TouchableComponentState)
        {
            switch ((TouchableComponent.TouchableComponentState)args)
            {
                case TouchableComponent.TouchableComponentState.TouchBegan:
                    OnValidTouchBegan();
                    break;

                case TouchableComponent.TouchableComponentState.TouchMoved:
                    if (m_CurrentState == eIngredientObjectState.DRAGGED && !m_IsMovingToContainer && IsInsideContainerZone())
                    {
                        OnDraggedInsideZone();
                    }
                    break;

                case TouchableComponent.TouchableComponentState.TouchEnded:
                    // The end of the drag that brought the object to the bowl is not a touch on
                    // the object in the bowl.
                    bool wasDragTouch = m_IsDragTouch;
                    m_IsDragTouch = false;
                    if (!wasDragTouch || m_CurrentState == eIngredientObjectState.DRAGGED)
                    {
                        OnTouchEnd();
                    }
                    break;
            }
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Sets the recipe ingredient the object stands for.
    /// </summary>
    public void InitIngredient(RecipeIngredient recipeIngredient)
    {
        m_RecipeIngredient = recipeIngredient;
        m_IngredientType = recipeIngredient.IngredientType;
        m_ItemID = recipeIngredient.IngredientType;
    }

    /// <summary>
    /// Readies the object for a step: the bowl it goes into, the step it is added in (null for none)
    /// and whether its content comes as a transfer. The object waits, idle, to be dragged.
    /// </summary>
    public void SetIngredientParameters(Bowl bowl, AddIngredientsRecipeStep recipeStep, bool isTransfer)
    {
        m_Bowl = bowl;
        m_RecipeStep = recipeStep;
        m_IsTransfer = isTransfer;
        m_AddedQuantity = 0f;
        m_IsMovingToContainer = false;
        m_IsDragTouch = false;
        m_CurrentState = eIngredientObjectState.IDLE;
        m_IngredientAnimation = new IngredientAnimation(this);

        if (m_TouchableObject != null && !m_IsObservingTouches)
        {
            m_TouchableObject.RegisterObserver(this);
            m_IsObservingTouches = true;
        }
    }

    /// <summary>
    /// Moves the object to the anchor, where it starts adding itself.
    /// </summary>
    public void MoveToAnchorPosition(Transform anchor)
    {
        if (m_CurrentState == eIngredientObjectState.IDLE)
        {
            m_IdlePosition = transform.position;
        }

        m_IsMovingToContainer = true;
        MoveTo(anchor.position, "OnMovedToContainerAnchor");
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// A touch began on the object: an idle object starts being dragged.
    /// </summary>
    protected virtual void OnValidTouchBegan()
    {
        if (m_CurrentState != eIngredientObjectState.IDLE)
        {
            return;
        }

        m_IdlePosition = transform.position;
        m_IsDragTouch = true;
        UpdateToNextState(eIngredientObjectState.DRAGGED);

        if (m_Shadow != null)
        {
            m_Shadow.IsDragged = true;
        }

        NotifyObservers(eIngredientObjectEvent.DRAG_BEGAN);
    }

    /// <summary>
    /// The touch ended: an object dropped outside the bowl's zone goes back to its place.
    /// </summary>
    protected virtual void OnTouchEnd()
    {
        if (m_CurrentState == eIngredientObjectState.DRAGGED && !m_IsMovingToContainer)
        {
            if (m_Shadow != null)
            {
                m_Shadow.IsDragged = false;
            }

            MoveTo(m_IdlePosition, "OnBackToIdleAfterDrag");
        }
    }

    /// <summary>
    /// The object was dragged inside the bowl's zone: it stops following the finger and moves to
    /// the bowl's add anchor.
    /// </summary>
    protected virtual void OnDraggedInsideZone()
    {
        IsActive = false;
        m_TouchableObject.IsDraggable = false;

        if (m_Shadow != null)
        {
            m_Shadow.IsDragged = false;
        }

        NotifyObservers(eIngredientObjectEvent.DRAG_SUCCESSFUL);

        MoveToAnchorPosition(m_Bowl.m_AddIngredientAnchor);
    }

    /// <summary>
    /// The object reached the bowl's add anchor: it starts adding itself.
    /// </summary>
    protected virtual void OnMovedToContainerAnchor(GameObject ingredientObject)
    {
        m_IsMovingToContainer = false;
        UpdateToNextState(eIngredientObjectState.ADD_INGREDIENTS);
    }

    /// <summary>
    /// Puts the object's ingredient into the bowl, into the recipe's ingredients and into the step's
    /// added ingredients: one unit for an ingredient counted in units (one object per unit), the
    /// whole quantity otherwise. What the object already put in is not added twice.
    /// </summary>
    protected virtual void AddIngredientToContainer(bool isTransfer)
    {
        float quantity = (m_RecipeIngredient.QuantityUnit == BakingEnums.eIngredientUnit.UNIT) ? 1f : m_RecipeIngredient.Quantity;
        float quantityToAdd = quantity - m_AddedQuantity;
        if (quantityToAdd <= 0f)
        {
            return;
        }

        m_AddedQuantity = quantity;
        m_Bowl.AddIngredient(m_IngredientType, quantityToAdd, isTransfer);
        RecipeManager.Instance.AddIngredientToRecipe(m_IngredientType, quantityToAdd, m_RecipeIngredient.QuantityUnit);

        if (m_RecipeStep != null)
        {
            if (m_RecipeStep.AddedIngredientsForInstruction.ContainsKey(m_IngredientType))
            {
                m_RecipeStep.AddedIngredientsForInstruction[m_IngredientType].AddQuantity(quantityToAdd);
            }
            else
            {
                m_RecipeStep.AddedIngredientsForInstruction.Add(m_IngredientType, new RecipeIngredient(m_IngredientType, quantityToAdd, m_RecipeIngredient.QuantityUnit));
            }
        }
    }

    /// <summary>
    /// The object is at the bowl. The base waits: each kind of ingredient object starts its own way
    /// of adding itself here (taps, tilting the device).
    /// </summary>
    protected virtual void AddIngredients()
    {
    }

    /// <summary>
    /// The ingredient is poured: it goes into the bowl, and the add animation ends once the object is
    /// back upright.
    /// </summary>
    protected virtual void OnIngredientsAdded()
    {
        AddIngredientToContainer(m_IsTransfer);
        m_IngredientAnimation.IsAddingCompleted = true;
    }

    /// <summary>
    /// The object starts pouring.
    /// </summary>
    protected virtual void OnAddIngredientsAnimationStarted()
    {
        Debug.Log("Pouring: " + m_IngredientType);
    }

    /// <summary>
    /// The object has poured for its whole add duration.
    /// </summary>
    protected virtual void OnAddIngredientsAnimationEnded()
    {
        OnIngredientsAdded();
    }

    /// <summary>
    /// The object's sequence is over: it can no longer be touched, its listener is told, then its
    /// observers.
    /// </summary>
    protected void OnAnimationSequenceFinished()
    {
        IsActive = false;
        if (m_CurrentState != eIngredientObjectState.HIDING)
        {
            m_CurrentState = eIngredientObjectState.NONE;
        }

        if (m_OnAnimationOver != null)
        {
            m_OnAnimationOver(this);
        }

        NotifyObservers(eIngredientObjectEvent.SEQUENCE_FINISHED);
    }

    /// <summary>
    /// Enters a state. Entering ADD_INGREDIENTS starts adding. Leaving ADD_INGREDIENTS for IDLE
    /// takes the object back to its place before its sequence is over; for HIDING (the step is
    /// changing) the sequence is over at once.
    /// </summary>
    protected void UpdateToNextState(eIngredientObjectState state)
    {
        eIngredientObjectState previousState = m_CurrentState;
        m_CurrentState = state;

        switch (state)
        {
            case eIngredientObjectState.ADD_INGREDIENTS:
                AddIngredients();
                break;

            case eIngredientObjectState.IDLE:
                if (previousState == eIngredientObjectState.ADD_INGREDIENTS)
                {
                    m_IngredientAnimation.Stop();
                    MoveTo(m_IdlePosition, "OnBackToIdleAfterAdding");
                }
                break;

            case eIngredientObjectState.HIDING:
                if (previousState == eIngredientObjectState.ADD_INGREDIENTS)
                {
                    m_IngredientAnimation.Stop();
                    OnAnimationSequenceFinished();
                }
                break;
        }
    }

    /// <summary>
    /// Whether the object is over the bowl's zone (its collider), depth left out.
    /// </summary>
    protected virtual bool IsInsideContainerZone()
    {
        if (m_Bowl == null || m_Bowl.collider == null)
        {
            return false;
        }

        Bounds zone = m_Bowl.collider.bounds;
        Vector3 position = transform.position;
        position.z = zone.center.z;
        return zone.Contains(position);
    }

    /// <summary>
    /// A dropped object is back in its place and can be dragged again.
    /// </summary>
    protected virtual void OnBackToIdleAfterDrag(GameObject ingredientObject)
    {
        UpdateToNextState(eIngredientObjectState.IDLE);
        NotifyObservers(eIngredientObjectEvent.BACK_TO_IDLE);
    }

    /// <summary>
    /// The added object is back in its place: its sequence is over.
    /// </summary>
    protected virtual void OnBackToIdleAfterAdding(GameObject ingredientObject)
    {
        OnAnimationSequenceFinished();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Tweens the object to a position, then calls the named method of this object.
    /// </summary>
    private void MoveTo(Vector3 position, string onComplete)
    {
        Hashtable hashTable = new Hashtable();
        hashTable.Add("position", position);
        hashTable.Add("easetype", iTween.EaseType.easeInOutQuad);
        hashTable.Add("speed", MOVEMENT_VELOCITY);
        hashTable.Add("oncomplete", onComplete);
        hashTable.Add("oncompletetarget", gameObject);
        hashTable.Add("oncompleteparams", gameObject);
        iTween.MoveTo(gameObject, hashTable);
    }

    #endregion
}
