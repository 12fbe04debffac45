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

    #region MonoBehaviour

    /// <summary>
    /// The tool hears the touchable objects it is made of (the player's touches on it).
    /// </summary>
    protected override void Start()
    {
        base.Start();

        foreach (TouchableObject touchableObject in GetComponentsInChildren<TouchableObject>(true))
        {
            touchableObject.RegisterObserver(this);
        }
    }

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
