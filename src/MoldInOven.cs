using UnityEngine;

/// <summary>
/// The batter of a dessert in the oven: it rises with the oven's temperature ratio, from its
/// authored height at 0 to m_MaxRiseScale times that height at 1, and falls back as the oven cools.
/// </summary>
public class MoldInOven : MonoBehaviour
{
    #region Public variables
    /// <summary>
    /// The part that rises (scaled in height only).
    /// </summary>
    public Transform m_RisingContent;
    public float m_MaxRiseScale = 1.3f;
    #endregion

    #region Private variables
    private Vector3 m_InitialScale;
    #endregion

    #region MonoBehaviour
    private void Awake()
    {
        m_InitialScale = m_RisingContent.localScale;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Back to the authored height.
    /// </summary>
    public void Reset()
    {
        m_RisingContent.localScale = m_InitialScale;
    }

    /// <summary>
    /// Sets the rise for a temperature ratio from 0 to 1.
    /// </summary>
    public void UpdateRise(float ratio)
    {
        float rise = Mathf.Lerp(1f, m_MaxRiseScale, Mathf.Clamp01(ratio));
        m_RisingContent.localScale = new Vector3(m_InitialScale.x, m_InitialScale.y * rise, m_InitialScale.z);
    }
    #endregion
}
