/*
 * Drives what a cake pop dessert shows: a cake ball, a tinted dip layer and a stick held through a
 * recipe anchor. RevealDippingLayer and HideDippingLayer switch the dip layer on and off. IsDipped
 * reads that same active state back, so the dipped state is simply whether the dip object is
 * active. Reset hides only the cake ball.
 */
using UnityEngine;

public class CakePop : Dessert, IDippable
{
    protected const string STICK_ANCHOR_ID = "StickAnchor";

    public BudgeSprite m_CakeBall;
    public BudgeSprite m_ChocolateDip;

    public RecipeItemAnchor m_StickAnchor;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_CakeBall = null;
        m_ChocolateDip = null;
        m_StickAnchor = null;
    }

    #region Implementation of CakePop
    /// <summary>
    /// Shows Cake ball.
    /// </summary>
    public void ShowCakeBall()
    {
        m_CakeBall.gameObject.SetActive(true);
    }

    public void HideCakeBall()
    {
        m_CakeBall.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reveals the cake pop dipping layer.
    /// </summary>
    /// <param name="color">Color.</param>
    public virtual void RevealDippingLayer(Color color)
    {
        if (m_ChocolateDip != null)
        {
            // The layer is activated before it is tinted, so IsDipped reports true as soon as this
            // method runs.
            m_ChocolateDip.gameObject.SetActive(true);
            // All three shader colors come from one input: the base as given, the highlight
            // lightened by 0.2 and the outline darkened by 0.2.
            m_ChocolateDip.renderer.material.SetColor("_BaseColor", color);
            m_ChocolateDip.renderer.material.SetColor("_HighlightColor", color.Lighten(0.2f));
            m_ChocolateDip.renderer.material.SetColor("_OutlineColor", color.Darken(0.2f));
        }
    }

    /// <summary>
    /// Hides the cake pop dipping layer.
    /// </summary>
    public virtual void HideDippingLayer()
    {
        if (m_ChocolateDip != null)
        {
            // Colors go back to white before the layer is deactivated, so no tint stays on the
            // material while it is hidden.
            m_ChocolateDip.renderer.material.SetColor("_BaseColor", Color.white);
            m_ChocolateDip.renderer.material.SetColor("_HighlightColor", Color.white);
            m_ChocolateDip.renderer.material.SetColor("_OutlineColor", Color.white);
            m_ChocolateDip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Determines whether the cake pop is dipped.
    /// </summary>
    /// <returns><c>true</c> if this instance is dipped; otherwise, <c>false</c>.</returns>
    public virtual bool IsDipped()
    {
        // activeInHierarchy is also false when a parent object is inactive, so a pop under an
        // inactive parent reads as undipped.
        return m_ChocolateDip.gameObject.activeInHierarchy;
    }

    public virtual BudgeSprite GetStick()
    {
        // Only an anchor whose type is StickAnchor counts. Its Item is cast to a GameObject, and
        // the stick sprite is taken from that object's first child. Any other anchor type, or no
        // anchor, gives null.
        if (m_StickAnchor != null && m_StickAnchor.AnchorType == STICK_ANCHOR_ID)
        {
            return ((GameObject)m_StickAnchor.Item).transform.GetChild(0).GetComponent<BudgeSprite>();
        }

        return null;
    }
    #endregion Implementation of CakePop

    #region Implementation of Baker
    public override void Reset()
    {
        if (m_CakeBall != null)
        {
            m_CakeBall.gameObject.SetActive(false);
        }
    }
    #endregion Implementation of Baker
}
