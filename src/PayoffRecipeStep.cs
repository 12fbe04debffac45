using System.Security;

/// <summary>
/// Payoff step: the dessert (its "SceneItem" component) is shown off and the special order it
/// answers is checked.
/// </summary>
public class PayoffRecipeStep : RecipeStep
{
    #region Members

    protected SpecialOrder m_CompletedSpecialOrder;

    #endregion

    public PayoffRecipeStep(SecurityElement child) : base(child)
    {
    }

    /// <summary>
    /// The special order checked at this payoff; null until the payoff has run, and again after
    /// going back from it.
    /// </summary>
    public SpecialOrder CompletedSpecialOrder
    {
        get { return m_CompletedSpecialOrder; }
        set { m_CompletedSpecialOrder = value; }
    }
}
