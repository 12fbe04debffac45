using UnityEngine;

/// <summary>
/// One volume of a bowl's mixture (liquid, powder or mixed powder), seen from above: its visual,
/// m_Volume, is scaled by the volume's ratio, 0 for empty and 1 for a full bowl.
/// </summary>
public class Volume : MonoBehaviour
{
    #region Members

    /// <summary>
    /// The visual scaled by the ratio.
    /// </summary>
    public Transform m_Volume;

    protected float m_Ratio;

    #endregion

    #region Properties

    /// <summary>
    /// Fill ratio of the volume; setting it scales m_Volume on x and y, keeping its z scale.
    /// </summary>
    public float Ratio
    {
        get
        {
            return m_Ratio;
        }
        set
        {
            m_Ratio = value;
            if (m_Volume != null)
            {
                m_Volume.localScale = new Vector3(value, value, m_Volume.localScale.z);
            }
        }
    }

    /// <summary>
    /// Half the width of what the volume draws at its current ratio (its radius in world units), 0
    /// when it draws nothing.
    /// </summary>
    internal float Size
    {
        get
        {
            if (m_Volume == null)
            {
                return 0f;
            }

            Renderer volumeRenderer = m_Volume.GetComponentInChildren<Renderer>();
            return volumeRenderer != null ? volumeRenderer.bounds.extents.x : 0f;
        }
    }

    #endregion
}
