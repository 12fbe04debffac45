/*
 * Handles a tiltable ingredient that is added to the container when the add animation starts and
 * advances the animation when it ends. Its OnIngredientsAdded only marks adding complete and does
 * not switch off the tilt.
 */
using UnityEngine;

public class UnitTiltableIngredientObject : TiltableIngredientObject
{
    protected override void OnIngredientsAdded()
    {
        m_IngredientAnimation.IsAddingCompleted = true;
    }

    protected override void OnAddIngredientsAnimationStarted()
    {
        base.OnAddIngredientsAnimationStarted();
        AddIngredientToContainer(false);
    }

    protected override void OnAddIngredientsAnimationEnded()
    {
        m_IngredientAnimation.StartNextAnimation();
        base.OnAddIngredientsAnimationEnded();
    }
}
