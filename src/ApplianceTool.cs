using UnityEngine;

/// <summary>
/// A tool the player handles in a step (knife, mixing tool, oven, dipping tool...). It is either
/// enabled, answering the player, or disabled; a step change disables it.
/// </summary>
public class ApplianceTool : RecipeItem
{
    #region Members

    /// <summary>
    /// Whether the tool currently answers the player.
    /// </summary>
    protected bool m_IsApplianceEnabled;

    #endregion

    #region Public Methods

    /// <summary>
    /// Enables or disables the tool. Subclasses turn their touch input and hints on or off on top of
    /// this.
    /// </summary>
    public virtual void EnableAppliance(bool enable)
    {
        m_IsApplianceEnabled = enable;
    }

    /// <summary>
    /// The tool stops answering the player as soon as the step changes.
    /// </summary>
    public override void OnStepChange()
    {
        base.OnStepChange();

        if (m_IsApplianceEnabled)
        {
            EnableAppliance(false);
        }
    }

    #endregion
}
