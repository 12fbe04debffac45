using UnityEngine;

/// <summary>
/// Spoon that counts as dipped while it shows its cake ball.
/// </summary>
public class CakePopSpoon : ApplianceTool, IDippable
{
    public BudgeSprite m_CakeBall;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_CakeBall = null;
    }

    #region Implementation of CakePop
    /// <summary>
    /// Reveals the cake pop dipping layer.
    /// </summary>
    /// <param name="color">Color.</param>
    public virtual void RevealDippingLayer(Color color)
    {
        // The color is not used; revealing only shows the ball.
        if (m_CakeBall != null)
        {
            m_CakeBall.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the cake pop dipping layer.
    /// </summary>
    public virtual void HideDippingLayer()
    {
        if (m_CakeBall != null)
        {
            m_CakeBall.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Determines whether the cake pop is dipped.
    /// </summary>
    /// <returns><c>true</c> if this instance is dipped; otherwise, <c>false</c>.</returns>
    public virtual bool IsDipped()
    {
        // Returns false whenever a parent is inactive. This requires a cake ball.
        return m_CakeBall.gameObject.activeInHierarchy;
    }
    #endregion Implementation of CakePop
}
