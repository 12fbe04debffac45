/*
 * Handles an ingredient that is added by tapping it a set number of times once it sits in the
 * container. Reaching the anchor disables dragging and starts a pulse. Each tap stops the pulse,
 * and Update restarts it after four seconds without a tap. Ending a touch while dragged defers to
 * the base class, while ending one in the adding state counts a tap.
 */
using UnityEngine;

public class TappableIngredientObject : IngredientObject
{
    protected const float TIME_BEFORE_PULSE = 4.0f;

    public int m_NumberOfTap;
    public Animation m_PulseAnimation;

    protected int m_TapCount;
    protected float m_PulseTimer;

    protected override void Start()
    {
        base.Start();

        if (null != m_PulseAnimation)
        {
            // The pulse object stays hidden until the ingredient reaches the container anchor.
            m_PulseAnimation.gameObject.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_PulseAnimation = null;
    }

    protected override void Update()
    {
        base.Update();

        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        //To continue the pulse after a certain period of inactivity
        if (m_PulseTimer > 0)
        {
            // The timer counts down only while it is positive. StopPulsing zeroes it, so the pulse
            // returns only after a tap has set it again.
            m_PulseTimer -= Time.deltaTime;

            if (m_PulseTimer <= 0)
            {
                StartPulsing();
            }
        }
    }

    public virtual void ResetNumberOfTap()
    {
        m_TapCount = 0;
    }

    public virtual void StartPulsing()
    {
        if (null != m_PulseAnimation)
        {
            m_PulseAnimation.gameObject.SetActive(true);
            m_PulseAnimation.Play();
        }
    }

    public virtual void StopPulsing()
    {
        if (null != m_PulseAnimation)
        {
            m_PulseAnimation.Stop();
            m_PulseAnimation.gameObject.SetActive(false);

            m_PulseTimer = 0;
        }
    }

    protected override void OnValidTouchBegan()
    {
        // Touches start a drag only from idle, so taps during adding never reach the base drag
        // handling.
        if (eIngredientObjectState.IDLE == m_CurrentState)
        {
            base.OnValidTouchBegan();
        }
    }

    protected override void OnTouchEnd()
    {
        if (eIngredientObjectState.DRAGGED == m_CurrentState)
        {
            base.OnTouchEnd();
        }
        else if (eIngredientObjectState.ADD_INGREDIENTS == m_CurrentState)
        {
            OnIngredientTapped();
        }
    }

    protected override void OnDraggedInsideZone()
    {
        base.OnDraggedInsideZone();
        IsActive = true;
        m_TouchableObject.IsDraggable = false;
    }

    protected virtual void OnIngredientTapped()
    {
        m_TapCount++;

        // With m_NumberOfTap = 3, taps one to three call OnTap and the third also completes the
        // ingredient. With 0, the first tap makes the count 1 and neither branch fires.
        if (m_TapCount <= m_NumberOfTap)
        {
            OnTap();
        }

        if (m_TapCount == m_NumberOfTap)
        {
            OnAllIngredientTapped();
        }
    }

    protected override void OnMovedToContainerAnchor(GameObject ingredientObject)
    {
        IsActive = true;
        m_TouchableObject.IsDraggable = false;
        base.OnMovedToContainerAnchor(ingredientObject);
        StartPulsing();
    }

    protected virtual void OnTap()
    {
        //To reset the pulse animation after a tap and restart it after a certain delay
        StopPulsing();

        m_PulseTimer = TIME_BEFORE_PULSE;
    }

    protected virtual void OnAllIngredientTapped()
    {
        IsActive = false;
        UpdateToNextState(m_IsMarkedAsHiding ? eIngredientObjectState.HIDING : eIngredientObjectState.IDLE);

        // Completion leaves the adding state, adds the ingredient, and stops the pulse, which also
        // clears the timer so the pulse stays off.
        AddIngredientToContainer(false);
        StopPulsing();
    }
}
