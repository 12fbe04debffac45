using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A full-screen flash: its renderer fades in, the first callback runs while the screen is covered,
/// then it fades out and the second callback runs. Game time: a paused game holds the flash.
/// </summary>
public class Flash : MonoBehaviour
{
    #region Members
    public float m_FadeInDuration = 0.15f;
    public float m_FadeOutDuration = 0.35f;

    private bool m_IsPlaying = false;
    private bool m_IsFadingOut = false;
    private float m_Elapsed;
    private Action m_OnCovered;
    private Action m_OnEnded;
    private Renderer m_Renderer;
    #endregion Members

    #region MonoBehaviour
    void Awake()
    {
        m_Renderer = GetComponent<Renderer>();
        Show(false);
    }

    void Update()
    {
        if (!m_IsPlaying)
        {
            return;
        }

        m_Elapsed += Time.deltaTime;
        if (!m_IsFadingOut)
        {
            SetAlpha(Ratio(m_FadeInDuration));
            if (m_Elapsed >= m_FadeInDuration)
            {
                m_IsFadingOut = true;
                m_Elapsed = 0f;
                if (m_OnCovered != null)
                {
                    m_OnCovered();
                }
            }
        }
        else
        {
            SetAlpha(1f - Ratio(m_FadeOutDuration));
            if (m_Elapsed >= m_FadeOutDuration)
            {
                m_IsPlaying = false;
                Show(false);
                if (m_OnEnded != null)
                {
                    m_OnEnded();
                }
            }
        }
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// Flashes the screen: callback runs at full white, secondCallback once the flash is gone.
    /// </summary>
    public void Play(Action callback, Action secondCallback)
    {
        m_OnCovered = callback;
        m_OnEnded = secondCallback;
        m_IsPlaying = true;
        m_IsFadingOut = false;
        m_Elapsed = 0f;

        gameObject.SetActive(true);
        Show(true);
        Debug.Log("Flash");
    }
    #endregion Public Methods

    #region Private Methods
    private float Ratio(float duration)
    {
        return (duration > 0f) ? Mathf.Clamp01(m_Elapsed / duration) : 1f;
    }

    /// <summary>
    /// Shows or hides the flash, fully transparent.
    /// </summary>
    private void Show(bool show)
    {
        if (m_Renderer != null)
        {
            m_Renderer.enabled = show;
        }
        SetAlpha(0f);
    }

    private void SetAlpha(float alpha)
    {
        if (m_Renderer != null)
        {
            Color color = m_Renderer.material.color;
            m_Renderer.material.color = new Color(color.r, color.g, color.b, alpha);
        }
    }
    #endregion Private Methods
}
