/// <summary>
/// The texts of a finished recipe's card, as kept in the gallery.
/// </summary>
public class CompletedRecipeData
{
    #region Members

    /// <summary>
    /// The card's texts, each set once by the constructor and only read afterwards, since no member
    /// changes them.
    /// </summary>
    private string m_RecipeTitle;
    private string m_IngredientsTitle;
    private string m_Ingredients;
    private string m_InstructionsTitle;
    private string m_Instructions;
    private SpecialOrder m_CompletedSpecialOrder;

    #endregion

    /// <summary>
    /// Stores every argument exactly as passed, with no checks or substitutions, so a null text
    /// stays null in the matching property.
    /// </summary>
    public CompletedRecipeData(string recipeTitle, string ingredientsTitle, string ingredients, string instructionsTitle, string instructions, SpecialOrder completedSpecialOrder)
    {
        m_RecipeTitle = recipeTitle;
        m_IngredientsTitle = ingredientsTitle;
        m_Ingredients = ingredients;
        m_InstructionsTitle = instructionsTitle;
        m_Instructions = instructions;
        m_CompletedSpecialOrder = completedSpecialOrder;
    }

    #region Properties

    /// <summary>
    /// Each property below returns its stored value unchanged.
    /// </summary>
    public string RecipeTitle
    {
        get { return m_RecipeTitle; }
    }

    public string IngredientsTitle
    {
        get { return m_IngredientsTitle; }
    }

    public string Ingredients
    {
        get { return m_Ingredients; }
    }

    public string InstructionsTitle
    {
        get { return m_InstructionsTitle; }
    }

    public string Instructions
    {
        get { return m_Instructions; }
    }

    /// <summary>
    /// The special order completed with this recipe, or null.
    /// </summary>
    public SpecialOrder CompletedSpecialOrder
    {
        get { return m_CompletedSpecialOrder; }
    }

    #endregion
}
