using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves, turns and scales an object to a target over a duration, with an ease. Created on the target
/// by InterpolateObject; it starts on StartAnimation, from where the object is then, and on arrival
/// calls m_InterpolationCompleteDelegate with the object and removes itself. _IsLocal animates the
/// local position and angles instead of the world ones (the scale is always local). It runs on
/// unscaled time, so UI slides also play while the game is paused.
/// </summary>
public class InterpolationAnimation : MonoBehaviour
{
    public enum EaseInOutType
    {
        Quad,
    }

    #region Members
    public bool _IsLocal;
    public Action<GameObject> m_InterpolationCompleteDelegate;

    private Vector3 m_TargetPosition;
    private Vector3 m_TargetEulerAngles;
    private Vector3 m_TargetScale;
    private float m_Duration;
    private EaseInOutType m_EaseType;

    private Vector3 m_StartPosition;
    private Vector3 m_StartEulerAngles;
    private Vector3 m_StartScale;
    private float m_Elapsed;
    private bool m_IsAnimating = false;
    private float m_LastRealtime;
    #endregion Members

    #region MonoBehaviour
    void Update()
    {
        if (!m_IsAnimating)
        {
            return;
        }

        float now = Time.realtimeSinceStartup;
        m_Elapsed += now - m_LastRealtime;
        m_LastRealtime = now;

        float ratio = (m_Duration > 0f) ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
        Apply(Ease(ratio));

        if (ratio >= 1f)
        {
            m_IsAnimating = false;
            if (m_InterpolationCompleteDelegate != null)
            {
                m_InterpolationCompleteDelegate(gameObject);
            }
            Destroy(this);
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Prepares an animation of target towards the given world (or, with _IsLocal, local) position and
    /// angles and local scale. Call StartAnimation to run it.
    /// </summary>
    public static InterpolationAnimation InterpolateObject(GameObject target, Vector3 position, Vector3 eulerAngles, Vector3 scale, float duration, EaseInOutType easeType, Action<GameObject> onComplete)
    {
        InterpolationAnimation animation = target.AddComponent<InterpolationAnimation>();
        animation.m_TargetPosition = position;
        animation.m_TargetEulerAngles = eulerAngles;
        animation.m_TargetScale = scale;
        animation.m_Duration = duration;
        animation.m_EaseType = easeType;
        animation.m_InterpolationCompleteDelegate = onComplete;
        return animation;
    }

    public void StartAnimation()
    {
        m_StartPosition = _IsLocal ? transform.localPosition : transform.position;
        m_StartEulerAngles = _IsLocal ? transform.localEulerAngles : transform.eulerAngles;
        m_StartScale = transform.localScale;
        m_Elapsed = 0f;
        m_LastRealtime = Time.realtimeSinceStartup;
        m_IsAnimating = true;
    }

    /// <summary>
    /// Stops where the object is, without calling the completion delegate; destroy also removes this
    /// component.
    /// </summary>
    public void StopAnimation(bool destroy)
    {
        m_IsAnimating = false;
        if (destroy)
        {
            Destroy(this);
        }
    }
    #endregion Public Methods

    #region Private Methods
    private float Ease(float ratio)
    {
        switch (m_EaseType)
        {
            case EaseInOutType.Quad:
            default:
                // Quadratic ease in for the first half, ease out for the second.
                return (ratio < 0.5f) ? 2f * ratio * ratio : -1f + (4f - 2f * ratio) * ratio;
        }
    }

    private void Apply(float ratio)
    {
        Vector3 position = Vector3.Lerp(m_StartPosition, m_TargetPosition, ratio);
        // Angles turn the short way round: 350 to 10 goes through 0, not through 180.
        Vector3 eulerAngles = new Vector3(
            m_StartEulerAngles.x + Mathf.DeltaAngle(m_StartEulerAngles.x, m_TargetEulerAngles.x) * ratio,
            m_StartEulerAngles.y + Mathf.DeltaAngle(m_StartEulerAngles.y, m_TargetEulerAngles.y) * ratio,
            m_StartEulerAngles.z + Mathf.DeltaAngle(m_StartEulerAngles.z, m_TargetEulerAngles.z) * ratio);

        if (_IsLocal)
        {
            transform.localPosition = position;
            transform.localEulerAngles = eulerAngles;
        }
        else
        {
            transform.position = position;
            transform.eulerAngles = eulerAngles;
        }
        transform.localScale = Vector3.Lerp(m_StartScale, m_TargetScale, ratio);
    }
    #endregion Private Methods
}
