using UnityEngine;

/// <summary>
/// Stands for an animation event: while the clip m_ClipName plays on this object's Animation, each
/// time its time passes m_EventTime the observer hears it (the oven bursts its particles when the
/// bellow puffs). OnAnimationEvent can also be called directly, as an animation event would.
/// </summary>
public class AnimationEventListener : Subject
{
    #region Public variables
    /// <summary>
    /// Who hears the event (registered on start).
    /// </summary>
    public SubjectObserver m_Observer;
    public string m_ClipName;

    /// <summary>
    /// Time in the clip, in seconds, at which the event fires.
    /// </summary>
    public float m_EventTime;
    #endregion

    #region Private variables
    private float m_LastClipTime = -1f;
    #endregion

    #region MonoBehaviour
    private void Start()
    {
        RegisterObserver(m_Observer);
    }

    private void Update()
    {
        Animation clipAnimation = animation;
        if (!clipAnimation.IsPlaying(m_ClipName))
        {
            m_LastClipTime = -1f;
            return;
        }

        AnimationState state = clipAnimation[m_ClipName];
        float time = state.length > 0f ? state.time % state.length : state.time;
        bool wrapped = m_LastClipTime >= 0f && time < m_LastClipTime;
        bool passed = wrapped ? (m_LastClipTime < m_EventTime || time >= m_EventTime) : (m_LastClipTime < m_EventTime && time >= m_EventTime);
        m_LastClipTime = time;

        if (passed)
        {
            OnAnimationEvent();
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// The animation event: tells the observers, with the clip's name.
    /// </summary>
    public void OnAnimationEvent()
    {
        NotifyObservers(m_ClipName);
    }
    #endregion
}
