using UnityEngine;

/// <summary>
/// A coloured layer of a mixture (a volume's surface or a vortex). Its tint goes to the renderer's
/// material as the base colour, with a highlight 0.2 lighter and an outline 0.2 darker.
/// </summary>
public class MixtureLayer : MonoBehaviour
{
    #region Constants

    protected const float SHADE_AMOUNT = 0.2f;

    #endregion

    #region Members

    /// <summary>
    /// Degrees the layer turns for each degree the mixing tool turns.
    /// </summary>
    public float m_RotationScale = 1f;

    protected Color m_Tint = new Color(1f, 1f, 1f, 1f);

    #endregion

    #region Properties

    /// <summary>
    /// Colour of the layer, alpha included.
    /// </summary>
    public Color Tint
    {
        get
        {
            return m_Tint;
        }
        set
        {
            m_Tint = value;

            if (renderer != null)
            {
                Color highlight = value.Lighten(SHADE_AMOUNT);
                Color outline = value.Darken(SHADE_AMOUNT);
                highlight.a = value.a;
                outline.a = value.a;

                renderer.material.SetColor("_BaseColor", value);
                renderer.material.SetColor("_HighlightColor", highlight);
                renderer.material.SetColor("_OutlineColor", outline);
            }
        }
    }

    #endregion
}
