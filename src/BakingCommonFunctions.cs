using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feedback shared by the baking steps: the success checkmark and the photos-restricted popup.
/// </summary>
public class BakingCommonFunctions : MonoBehaviour
{
    #region Consts
    /// <summary>
    /// The checkmark prefab; a suffix picks a variant ("Freezer" gives CheckmarkFreezer). Without a
    /// registered prefab the checkmark is only printed.
    /// </summary>
    private const string CHECKMARK_PREFAB_PATH = "Prefabs/GameScene/Checkmark/Checkmark";
    /// <summary>
    /// Seconds the checkmark stays before it disappears.
    /// </summary>
    private const float CHECKMARK_DURATION = 1.5f;
    #endregion Consts

    #region Members
    /// <summary>
    /// A checkmark on screen: its object (may be null), time left and the callback once it is gone.
    /// </summary>
    private class Checkmark
    {
        public GameObject m_Object;
        public float m_TimeLeft;
        public Action m_OnDisappeared;
    }

    private List<Checkmark> m_Checkmarks = new List<Checkmark>();
    #endregion Members

    #region Singleton Setup
    private static BakingCommonFunctions m_Instance = null;

    /// <summary>
    /// Reuses a GameObject named BakingCommonFunctions and its component, or creates whichever is
    /// missing.
    /// </summary>
    public static BakingCommonFunctions Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("BakingCommonFunctions");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("BakingCommonFunctions");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<BakingCommonFunctions>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<BakingCommonFunctions>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region MonoBehaviour
    void Update()
    {
        // Game time: a paused game keeps the checkmark on screen.
        for (int i = m_Checkmarks.Count - 1; i >= 0; i--)
        {
            Checkmark checkmark = m_Checkmarks[i];
            checkmark.m_TimeLeft -= Time.deltaTime;
            if (checkmark.m_TimeLeft <= 0f)
            {
                m_Checkmarks.RemoveAt(i);
                if (checkmark.m_Object != null)
                {
                    Destroy(checkmark.m_Object);
                }
                if (checkmark.m_OnDisappeared != null)
                {
                    checkmark.m_OnDisappeared();
                }
            }
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    public void ShowCheckmark()
    {
        ShowCheckmark(Vector3.zero, null, string.Empty);
    }

    /// <summary>
    /// Shows the checkmark at a world position; onDisappeared is called once it has gone.
    /// </summary>
    public void ShowCheckmark(Vector3 position, Action onDisappeared, string suffix)
    {
        Checkmark checkmark = new Checkmark();
        checkmark.m_TimeLeft = CHECKMARK_DURATION;
        checkmark.m_OnDisappeared = onDisappeared;

        GameObject prefab = Resources.Load(CHECKMARK_PREFAB_PATH + suffix) as GameObject;
        if (prefab != null)
        {
            checkmark.m_Object = Instantiate(prefab) as GameObject;
            checkmark.m_Object.transform.position = position;
        }

        m_Checkmarks.Add(checkmark);
        Debug.Log("Checkmark");
    }

    public void ShowPhotosRestrictedPopup()
    {
        Debug.Log("Popup: photos restricted");
    }
    #endregion Public Methods
}
