/*
 * Handles an ingredient that is added by tilting the device. Awake registers this object as its
 * PouringTilt's item, and AddIngredients subscribes to the ingredient animation's events and
 * activates the tilt. BeginPouring starts the adding animation and hides the hint. PausePouring,
 * when pausable, advances the animation and shows the hint again. m_IsPouring makes the per-frame
 * calls from the tilt act only when pouring starts or stops.
 */
using UnityEngine;

public class TiltableIngredientObject : IngredientObject, IPouring
{
    protected const float POURING_ADD_INGREDIENT_DURATION = 3.0f;

    public PouringTilt m_Tilt;

    protected bool m_IsPouring;
    public float m_PouringAddIngredientDuration = POURING_ADD_INGREDIENT_DURATION;
    public bool m_Pausable = true;

    protected virtual void Awake()
    {
        if (null != m_Tilt)
        {
            m_Tilt.PouringItem = this;
        }

        m_CurrentAddIngredientDuration = m_PouringAddIngredientDuration;
    }

    public override void OnStepChange()
    {
        base.OnStepChange();

        // On a step change during adding: an add in progress is finished at once, an add returning
        // to idle is marked complete, and any other add state resets to NONE. The tilt is switched
        // off in every case.
        if (eIngredientObjectState.ADD_INGREDIENTS == m_CurrentState)
        {
            if (m_IngredientAnimation.AddIngredientState == IngredientAnimation.eAddIngredientState.PREPARE_ADDING || m_IngredientAnimation.AddIngredientState == IngredientAnimation.eAddIngredientState.ADDING)
            {
                OnIngredientsAdded();
            }
            else if (m_IngredientAnimation.AddIngredientState == IngredientAnimation.eAddIngredientState.BACK_TO_IDLE)
            {
                m_IngredientAnimation.IsAddingCompleted = true;
            }
            else
            {
                m_CurrentState = eIngredientObjectState.NONE;
            }

            m_Tilt.IsActive = false;
        }
    }

    // Must be called by outside script !
    public virtual void BeginPouring()
    {
        // Acts only in the adding state and only while not already pouring, so the repeated tilt
        // calls start the animation once.
        if (eIngredientObjectState.ADD_INGREDIENTS == m_CurrentState && !m_IsPouring) //Needed for touch input
        {
            if (null != m_Tilt)
            {
                m_Tilt.DisableHint();
            }

            if (null != m_IngredientAnimation)
            {
                m_IngredientAnimation.StartAnimation();
            }

            m_IsPouring = true;
        }
    }

    public virtual void PausePouring()
    {
        // When m_Pausable is false, a pour that has started cannot be interrupted.
        if (m_Pausable)
        {
            if (eIngredientObjectState.ADD_INGREDIENTS == m_CurrentState && m_IsPouring)
            {
                if (null != m_IngredientAnimation)
                {
                    m_IngredientAnimation.StartNextAnimation();
                }

                if (null != m_Tilt)
                {
                    m_Tilt.ActivateHint();
                }

                m_IsPouring = false;
            }
        }
    }

    public bool IsPouring()
    {
        return m_IsPouring;
    }

    protected override void AddIngredients()
    {
        if (null != m_IngredientAnimation)
        {
            // The tilt is enabled only when an ingredient animation exists; without one, pouring
            // never starts through the tilt.
            m_IngredientAnimation.m_OnAnimationSequenceEnded += OnAnimationSequenceFinished;
            m_IngredientAnimation.m_OnAddAnimationStarted += OnAddIngredientsAnimationStarted;
            m_IngredientAnimation.m_OnAddAnimationEnded += OnAddIngredientsAnimationEnded;

            m_Tilt.ActivateHint();
            m_Tilt.IsActive = true;
        }
    }

    protected override void OnIngredientsAdded()
    {
        base.OnIngredientsAdded();
        m_Tilt.IsActive = false;

        if (null != m_IngredientAnimation)
            m_IngredientAnimation.StartNextAnimation();
    }
}
