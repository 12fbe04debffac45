using UnityEngine;

/// <summary>
/// A single text kept inside the box of its BoxCollider: a text wider than the box is scaled down
/// until it fits.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class BoundedText : MonoBehaviour
{
    #region Editor

    /// <summary>
    /// The text drawn; when none is set, the first TextMesh under this object.
    /// </summary>
    public TextMesh m_TextMesh;

    #endregion

    #region Members

    private Vector3 m_DefaultScale;
    private bool m_IsDefaultScaleSet = false;

    #endregion

    #region Methods

    /// <summary>
    /// Shows the text at its normal size, or smaller when it would be wider than the box.
    /// </summary>
    public void UpdateText(string text)
    {
        if (m_TextMesh == null)
        {
            m_TextMesh = GetComponentInChildren<TextMesh>();
        }

        // The scale the prefab gives is the normal size; later texts start again from it.
        if (!m_IsDefaultScaleSet)
        {
            m_DefaultScale = m_TextMesh.transform.localScale;
            m_IsDefaultScaleSet = true;
        }

        m_TextMesh.transform.localScale = m_DefaultScale;
        m_TextMesh.text = text;

        float boxWidth = GetComponent<BoxCollider>().bounds.size.x;
        float textWidth = m_TextMesh.renderer.bounds.size.x;
        if (textWidth > boxWidth)
        {
            m_TextMesh.transform.localScale = m_DefaultScale * (boxWidth / textWidth);
        }

        Debug.Log("Text: " + text);
    }

    #endregion
}
