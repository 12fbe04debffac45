using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hints for a player who stops playing. A step lists the objects to play with (AddInactivityObject)
/// and starts the countdown (StartInactivityObject); after INACTIVITY_DELAY seconds without a touch
/// each listed object pulses once, and again every INACTIVITY_DELAY seconds until a touch comes. Any
/// touch restarts the countdown; StopAllInactivityObjects ends it until the next start. The countdown
/// holds while the game is paused.
/// </summary>
public class InactivityManager : MonoBehaviour
{
    #region Consts
    private const float INACTIVITY_DELAY = 5f;
    private const float HINT_DURATION = 0.6f;
    /// <summary>
    /// Peak growth of a hint pulse: 0.15 makes an object 15% bigger halfway through the pulse.
    /// </summary>
    private const float HINT_SCALE_AMOUNT = 0.15f;
    #endregion Consts

    #region Members
    /// <summary>
    /// A pulse in progress: the object, its scale before the pulse and the time elapsed.
    /// </summary>
    private class Hint
    {
        public GameObject m_Object;
        public Vector3 m_BaseScale;
        public float m_Elapsed;
    }

    private List<GameObject> m_InactivityObjects = new List<GameObject>();
    private List<Hint> m_Hints = new List<Hint>();
    private bool m_IsRunning = false;
    private float m_IdleTime = 0f;
    #endregion Members

    #region Singleton Setup
    private static InactivityManager m_Instance = null;

    /// <summary>
    /// Reuses a GameObject named InactivityManager and its component, or creates whichever is missing.
    /// </summary>
    public static InactivityManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("InactivityManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("InactivityManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<InactivityManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<InactivityManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region MonoBehaviour
    void Update()
    {
        if (PauseManager.Instance.IsPaused)
        {
            return;
        }

        UpdateHints();

        if (!m_IsRunning)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            m_IdleTime = 0f;
            StopHints();
            return;
        }

        m_IdleTime += Time.deltaTime;
        if (m_IdleTime >= INACTIVITY_DELAY)
        {
            m_IdleTime = 0f;
            StartHints();
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Starts (or restarts) the countdown.
    /// </summary>
    public void StartInactivityObject()
    {
        StopHints();
        m_IdleTime = 0f;
        m_IsRunning = true;
    }

    /// <summary>
    /// Ends the countdown and any hint playing.
    /// </summary>
    public void StopAllInactivityObjects()
    {
        StopHints();
        m_IsRunning = false;
    }

    public void AddInactivityObject(GameObject obj)
    {
        if (obj != null && !m_InactivityObjects.Contains(obj))
        {
            m_InactivityObjects.Add(obj);
        }
    }

    public void RemoveInactivityObject(GameObject obj)
    {
        StopHint(obj);
        m_InactivityObjects.Remove(obj);
    }

    public void ClearList()
    {
        StopHints();
        m_InactivityObjects.Clear();
    }
    #endregion Public Methods

    #region Private Methods
    private void StartHints()
    {
        // Destroyed objects drop out of the list.
        m_InactivityObjects.RemoveAll(obj => obj == null);
        foreach (GameObject obj in m_InactivityObjects)
        {
            if (!obj.activeInHierarchy)
            {
                continue;
            }

            Hint hint = new Hint();
            hint.m_Object = obj;
            hint.m_BaseScale = obj.transform.localScale;
            m_Hints.Add(hint);
            Debug.Log("Inactivity hint: " + obj.name);
        }
    }

    private void UpdateHints()
    {
        for (int i = m_Hints.Count - 1; i >= 0; i--)
        {
            Hint hint = m_Hints[i];
            if (hint.m_Object == null)
            {
                m_Hints.RemoveAt(i);
                continue;
            }

            hint.m_Elapsed += Time.deltaTime;
            if (hint.m_Elapsed >= HINT_DURATION)
            {
                hint.m_Object.transform.localScale = hint.m_BaseScale;
                m_Hints.RemoveAt(i);
                continue;
            }

            // Grows and shrinks back along half a sine wave.
            float growth = 1f + HINT_SCALE_AMOUNT * Mathf.Sin((float)Math.PI * hint.m_Elapsed / HINT_DURATION);
            hint.m_Object.transform.localScale = hint.m_BaseScale * growth;
        }
    }

    /// <summary>
    /// Ends the pulses at once, giving each object back its scale.
    /// </summary>
    private void StopHints()
    {
        foreach (Hint hint in m_Hints)
        {
            if (hint.m_Object != null)
            {
                hint.m_Object.transform.localScale = hint.m_BaseScale;
            }
        }
        m_Hints.Clear();
    }

    private void StopHint(GameObject obj)
    {
        for (int i = m_Hints.Count - 1; i >= 0; i--)
        {
            if (m_Hints[i].m_Object == obj)
            {
                if (obj != null)
                {
                    obj.transform.localScale = m_Hints[i].m_BaseScale;
                }
                m_Hints.RemoveAt(i);
            }
        }
    }
    #endregion Private Methods
}
