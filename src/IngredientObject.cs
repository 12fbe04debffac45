using System;
using System.Collections.Generic;
using UnityEngine;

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

    public Action<IngredientObject> m_OnAnimationOver;
    public TouchableObject m_TouchableObject;
    protected eIngredientObjectState m_CurrentState;
    protected bool m_IsMarkedAsHiding;
    protected Bowl m_Bowl;
    protected RecipeIngredient m_RecipeIngredient;
    protected string m_IngredientType;
    protected IngredientAnimation m_IngredientAnimation;
    protected float m_CurrentAddIngredientDuration;

    public TouchableObject TouchableObject { get { throw new NotImplementedException(); } }
    public eIngredientObjectState CurrentState { get { throw new NotImplementedException(); } }
    public bool IsActive { set { } }
    public RecipeIngredient RecipeIngredient { get { throw new NotImplementedException(); } }

    public void InitIngredient(RecipeIngredient recipeIngredient) { }
    public void SetIngredientParameters(Bowl bowl, AddIngredientsRecipeStep recipeStep, bool isTransfer) { }
    public void MoveToAnchorPosition(Transform anchor) { }

    protected virtual void Update() { }
    protected virtual void OnValidTouchBegan() { }
    protected virtual void OnTouchEnd() { }
    protected virtual void OnDraggedInsideZone() { }
    protected virtual void OnMovedToContainerAnchor(GameObject ingredientObject) { }
    /// JuiceIngredientObject's override declares `bool isTransfer = false`; all calls pass the argument.
    protected virtual void AddIngredientToContainer(bool isTransfer) { }
    protected virtual void AddIngredients() { }
    protected virtual void OnIngredientsAdded() { }
    protected virtual void OnAddIngredientsAnimationStarted() { }
    protected virtual void OnAddIngredientsAnimationEnded() { }
    protected void OnAnimationSequenceFinished() { }
    protected void UpdateToNextState(eIngredientObjectState state) { }
}
