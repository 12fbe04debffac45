using System;
using UnityEngine;

/// <summary>
/// Countdown advanced by its owner's Update. When it runs out it stops and calls m_OnDone once;
/// Start arms it again. It stands still while the game is paused.
/// </summary>
public class Timer
{
    public Action m_OnDone;

    #region Members
    private float m_Duration;
    private float m_TimeRemaining;
    private bool m_IsRunning;
    #endregion

    public Timer(float duration)
    {
        m_Duration = duration;
    }

    /// <summary>
    /// Starts the countdown over from the full duration.
    /// </summary>
    public void Start()
    {
        m_TimeRemaining = m_Duration;
        m_IsRunning = true;
    }

    /// <summary>
    /// Sets a new duration and starts the countdown over from it.
    /// </summary>
    public void Start(float duration)
    {
        m_Duration = duration;
        Start();
    }

    /// <summary>
    /// Counts down by this frame's time. The timer is stopped before m_OnDone is called, so the
    /// callback may start it again.
    /// </summary>
    public void Update()
    {
        if (!m_IsRunning || PauseManager.Instance.IsPaused)
        {
            return;
        }

        m_TimeRemaining -= Time.deltaTime;
        if (m_TimeRemaining <= 0f)
        {
            m_IsRunning = false;
            if (m_OnDone != null)
            {
                m_OnDone();
            }
        }
    }
}
