using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tilt hint: a device picture rocking towards the left (the way to tilt to pour), shown while the
/// animation runs and hidden when it stops. Game time: a paused game holds it.
/// </summary>
public class TiltHint : MonoBehaviour
{
    #region Consts
    /// <summary>
    /// Degrees the picture leans at the end of each rock.
    /// </summary>
    private const float TILT_ANGLE = 30f;
    /// <summary>
    /// Seconds of one rock, from upright to leaning and back.
    /// </summary>
    private const float TILT_PERIOD = 1.2f;
    #endregion Consts

    #region Members
    private bool m_IsAnimating = false;
    private float m_Elapsed;
    private Vector3 m_RestEulerAngles;
    #endregion Members

    #region MonoBehaviour
    void Awake()
    {
        m_RestEulerAngles = transform.localEulerAngles;
        ShowRenderers(false);
    }

    void Update()
    {
        if (!m_IsAnimating)
        {
            return;
        }

        m_Elapsed += Time.deltaTime;
        // Leans to the left (positive z turns counter-clockwise) and back up, over and over.
        float lean = Mathf.PingPong(m_Elapsed * 2f * TILT_ANGLE / TILT_PERIOD, TILT_ANGLE);
        transform.localEulerAngles = new Vector3(m_RestEulerAngles.x, m_RestEulerAngles.y, m_RestEulerAngles.z + lean);
    }
    #endregion MonoBehaviour

    #region Public Methods
    public void StartAnimation()
    {
        if (m_IsAnimating)
        {
            return;
        }

        m_IsAnimating = true;
        m_Elapsed = 0f;
        ShowRenderers(true);
        Debug.Log("Hint: tilt");
    }

    public void StopAnimation()
    {
        if (!m_IsAnimating)
        {
            return;
        }

        m_IsAnimating = false;
        transform.localEulerAngles = m_RestEulerAngles;
        ShowRenderers(false);
    }
    #endregion Public Methods

    #region Private Methods
    private void ShowRenderers(bool show)
    {
        foreach (Renderer pictureRenderer in GetComponentsInChildren<Renderer>())
        {
            pictureRenderer.enabled = show;
        }
    }
    #endregion Private Methods
}
