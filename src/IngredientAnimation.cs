using System;
using UnityEngine;

/// <summary>
/// The add animation of an ingredient object over the bowl: it tilts over (PREPARE_ADDING), pours
/// for the object's add duration (ADDING), then tilts back (BACK_TO_IDLE). The pouring time adds up
/// across interrupted pours. The sequence ends when the object is back upright with its adding
/// marked completed; back upright without it, the object waits for the next pour.
/// </summary>
public class IngredientAnimation
{
    public enum eAddIngredientState
    {
        /// <summary>Upright, not pouring.</summary>
        NONE,
        PREPARE_ADDING,
        ADDING,
        BACK_TO_IDLE,
    }

    #region Constants

    /// <summary>
    /// Seconds to tilt from upright to the pouring angle; tilting back takes as long.
    /// </summary>
    protected const float TILT_DURATION = 0.5f;

    /// <summary>
    /// Degrees the object turns (counter-clockwise) to pour.
    /// </summary>
    protected const float POURING_ANGLE = 110f;

    #endregion

    #region Members

    public Action m_OnAnimationSequenceEnded;
    public Action m_OnAddAnimationStarted;
    public Action m_OnAddAnimationEnded;

    protected IngredientObject m_IngredientObject;
    protected eAddIngredientState m_State = eAddIngredientState.NONE;
    protected bool m_IsAddingCompleted;

    /// <summary>
    /// 0 upright, 1 at the pouring angle.
    /// </summary>
    protected float m_TiltRatio;

    /// <summary>
    /// Seconds poured so far.
    /// </summary>
    protected float m_AddingTime;
    protected bool m_HasAddEnded;

    protected Vector3 m_RestEulerAngles;
    protected bool m_HasRestEulerAngles;

    #endregion

    #region Constructors

    public IngredientAnimation(IngredientObject ingredientObject)
    {
        m_IngredientObject = ingredientObject;
    }

    #endregion

    #region Properties

    public eAddIngredientState AddIngredientState
    {
        get { return m_State; }
    }

    /// <summary>
    /// Marks the ingredient as added, so the sequence ends once the object is back upright.
    /// </summary>
    public bool IsAddingCompleted
    {
        set { m_IsAddingCompleted = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Starts (or resumes) pouring: the object tilts over from where it is.
    /// </summary>
    public void StartAnimation()
    {
        if (m_State == eAddIngredientState.NONE && !m_HasRestEulerAngles)
        {
            m_RestEulerAngles = m_IngredientObject.transform.localEulerAngles;
            m_HasRestEulerAngles = true;
        }

        if (m_State == eAddIngredientState.NONE || m_State == eAddIngredientState.BACK_TO_IDLE)
        {
            m_State = eAddIngredientState.PREPARE_ADDING;
        }
    }

    /// <summary>
    /// Moves on: while tilting over or pouring, the object tilts back; while tilting back, it is
    /// upright at once.
    /// </summary>
    public void StartNextAnimation()
    {
        switch (m_State)
        {
            case eAddIngredientState.PREPARE_ADDING:
            case eAddIngredientState.ADDING:
                m_State = eAddIngredientState.BACK_TO_IDLE;
                break;
            case eAddIngredientState.BACK_TO_IDLE:
                SetTilt(0f);
                EndSequence();
                break;
        }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Advances the animation by the frame's time; the ingredient object calls it every frame.
    /// </summary>
    internal void Update(float deltaTime)
    {
        switch (m_State)
        {
            case eAddIngredientState.PREPARE_ADDING:
                SetTilt(m_TiltRatio + (deltaTime / TILT_DURATION));
                if (m_TiltRatio >= 1f)
                {
                    m_State = eAddIngredientState.ADDING;
                    if (m_OnAddAnimationStarted != null)
                    {
                        m_OnAddAnimationStarted();
                    }
                }
                break;

            case eAddIngredientState.ADDING:
                if (!m_HasAddEnded)
                {
                    m_AddingTime += deltaTime;
                    if (m_AddingTime >= m_IngredientObject.AddIngredientDuration)
                    {
                        m_HasAddEnded = true;
                        if (m_OnAddAnimationEnded != null)
                        {
                            m_OnAddAnimationEnded();
                        }
                    }
                }
                break;

            case eAddIngredientState.BACK_TO_IDLE:
                SetTilt(m_TiltRatio - (deltaTime / TILT_DURATION));
                if (m_TiltRatio <= 0f)
                {
                    EndSequence();
                }
                break;
        }
    }

    /// <summary>
    /// Stops at once, upright.
    /// </summary>
    internal void Stop()
    {
        m_State = eAddIngredientState.NONE;
        SetTilt(0f);
    }

    #endregion

    #region Protected Methods

    protected void SetTilt(float ratio)
    {
        m_TiltRatio = Mathf.Clamp01(ratio);
        if (m_HasRestEulerAngles)
        {
            m_IngredientObject.transform.localEulerAngles = m_RestEulerAngles + new Vector3(0f, 0f, POURING_ANGLE * m_TiltRatio);
        }
    }

    protected void EndSequence()
    {
        m_State = eAddIngredientState.NONE;
        if (m_IsAddingCompleted && m_OnAnimationSequenceEnded != null)
        {
            m_OnAnimationSequenceEnded();
        }
    }

    #endregion
}
