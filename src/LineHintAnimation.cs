using UnityEngine;

/// <summary>
/// A hint showing a gesture along a line: its visual (a finger) slides from the start anchor to the
/// end anchor, waits, and starts over, until stopped.
/// </summary>
public class LineHintAnimation : MonoBehaviour
{
    #region Public variables
    public Transform m_Visual;
    public Transform m_StartAnchor;
    public Transform m_EndAnchor;

    /// <summary>
    /// Seconds to slide along the line.
    /// </summary>
    public float m_Duration = 1f;

    /// <summary>
    /// Seconds of rest at the end of the line before the next slide.
    /// </summary>
    public float m_PauseDuration = 0.5f;
    #endregion

    #region Private variables
    private bool m_IsPlaying;
    private float m_Timer;
    #endregion

    #region MonoBehaviour
    private void Update()
    {
        if (!m_IsPlaying || PauseManager.Instance.IsPaused)
        {
            return;
        }

        m_Timer += Time.deltaTime;
        float cycleTime = m_Timer % (m_Duration + m_PauseDuration);
        m_Visual.position = Vector3.Lerp(m_StartAnchor.position, m_EndAnchor.position, Mathf.Clamp01(cycleTime / m_Duration));
    }
    #endregion

    #region Public methods
    public void StartAnimation()
    {
        m_IsPlaying = true;
        m_Timer = 0f;
        m_Visual.position = m_StartAnchor.position;
        Debug.Log("Hint shown: " + name);
    }

    /// <summary>
    /// Stops the slide; the visual goes back to the start of the line.
    /// </summary>
    public void StopAnimation()
    {
        m_IsPlaying = false;
        m_Visual.position = m_StartAnchor.position;
    }
    #endregion
}
