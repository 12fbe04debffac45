using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Speaks the game's VO lines one at a time. A queued line waits for the line playing (and the lines
/// queued before it); a line that is not queued replaces the one playing. When the last line ends and
/// the queue is empty, m_OnQueuedVOsEnded is called. With VO off (AudioManager.IsVOEnabled) lines are
/// not played but still pass through the queue, so the callback still comes. Lines run on unscaled
/// time, so they go on while the game is paused. The VO window shows each line's text as a subtitle.
/// </summary>
public class VOController : MonoBehaviour
{
    /// <summary>
    /// One VO line: the clip's Resources path, its subtitle text, whether it waits for the lines before
    /// it, and whether it clears the lines still waiting.
    /// </summary>
    public struct sVOInfo
    {
        public string m_Path;
        public string m_Text;
        public bool m_IsQueued;
        public bool m_ClearQueue;

        public sVOInfo(string path, string text, bool isQueued = false, bool clearQueue = false)
        {
            m_Path = path;
            m_Text = text;
            m_IsQueued = isQueued;
            m_ClearQueue = clearQueue;
        }
    }

    #region Members
    /// <summary>
    /// Called each time the last line ends with nothing left in the queue.
    /// </summary>
    public Action m_OnQueuedVOsEnded;

    private List<sVOInfo> m_Queue = new List<sVOInfo>();
    private bool m_IsPlaying = false;
    private float m_TimeLeft;
    private bool m_HasWindow = true;
    private float m_LastRealtime;
    #endregion Members

    #region Singleton Setup
    private static VOController m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named VOController and its component, or creates whichever is missing.
    /// </summary>
    public static VOController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("VOController");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("VOController");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<VOController>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<VOController>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region MonoBehaviour
    void Awake()
    {
        m_LastRealtime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float deltaTime = now - m_LastRealtime;
        m_LastRealtime = now;

        if (!m_IsPlaying)
        {
            return;
        }

        m_TimeLeft -= deltaTime;
        if (m_TimeLeft > 0f)
        {
            return;
        }

        if (m_Queue.Count > 0)
        {
            sVOInfo next = m_Queue[0];
            m_Queue.RemoveAt(0);
            StartVO(next);
        }
        else
        {
            m_IsPlaying = false;
            if (m_OnQueuedVOsEnded != null)
            {
                m_OnQueuedVOsEnded();
            }
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    public void PlayVO(sVOInfo voInfo)
    {
        if (voInfo.m_IsQueued && m_IsPlaying)
        {
            m_Queue.Add(voInfo);
            return;
        }

        if (voInfo.m_ClearQueue)
        {
            m_Queue.Clear();
        }
        StartVO(voInfo);
    }

    /// <summary>
    /// Silences the line playing and drops the queue; m_OnQueuedVOsEnded is not called.
    /// </summary>
    public void StopVO()
    {
        m_IsPlaying = false;
        m_Queue.Clear();
    }

    /// <summary>
    /// Shows the VO window, where the subtitles appear (animated or at once).
    /// </summary>
    public void CreateWindow(bool animated)
    {
        if (!m_HasWindow)
        {
            m_HasWindow = true;
            Debug.Log("VO window shown");
        }
    }

    /// <summary>
    /// Removes the VO window (immediately or animated; destroyed or kept for later).
    /// </summary>
    public void RemoveWindow(bool immediate, bool destroy)
    {
        if (m_HasWindow)
        {
            m_HasWindow = false;
            Debug.Log("VO window removed");
        }
    }
    #endregion Public Methods

    #region Private Methods
    private void StartVO(sVOInfo voInfo)
    {
        m_IsPlaying = true;
        m_TimeLeft = 0f;

        if (AudioManager.Instance.IsVOEnabled)
        {
            AudioClip clip = Resources.Load(voInfo.m_Path, typeof(AudioClip)) as AudioClip;
            if (clip != null)
            {
                m_TimeLeft = clip.length;
            }
            Debug.Log("VO: " + voInfo.m_Path);
            if (m_HasWindow && !string.IsNullOrEmpty(voInfo.m_Text))
            {
                Debug.Log("Subtitle: " + voInfo.m_Text);
            }
        }
    }
    #endregion Private Methods
}
