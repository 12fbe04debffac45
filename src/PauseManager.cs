using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses and resumes play: Time.timeScale goes to 0 and back to 1, and IsPaused tells the game's
/// Update loops to hold their state.
/// </summary>
public class PauseManager : MonoBehaviour
{
    #region Members
    private bool m_IsPaused = false;
    #endregion Members

    #region Singleton Setup
    private static PauseManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named PauseManager and its component, or creates whichever is missing.
    /// </summary>
    public static PauseManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("PauseManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("PauseManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<PauseManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<PauseManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region Properties
    public bool IsPaused
    {
        get { return m_IsPaused; }
    }
    #endregion Properties

    #region Public Methods
    public void Pause()
    {
        m_IsPaused = true;
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        m_IsPaused = false;
        Time.timeScale = 1f;
    }
    #endregion Public Methods
}
