using System.Collections.Generic;

/// <summary>
/// A loaded recipe: its name, its steps in order, the localization keys of its recipe card's
/// ingredient and instruction texts, and the special order it is played for.
/// </summary>
public class Recipe
{
    #region Members

    private string m_RecipeName;
    private string m_IngredientKey;
    private string m_InstructionKey;
    private List<RecipeStep> m_RecipeSteps;
    private SpecialOrder m_CurrentSpecialOrder;

    #endregion

    public Recipe(string recipeName, string ingredientKey, string instructionKey, List<RecipeStep> recipeSteps)
    {
        m_RecipeName = recipeName;
        m_IngredientKey = ingredientKey;
        m_InstructionKey = instructionKey;
        m_RecipeSteps = recipeSteps;
    }

    #region Properties

    /// <summary>
    /// The recipe's asset name, e.g. "FruitPops".
    /// </summary>
    public string RecipeName
    {
        get { return m_RecipeName; }
    }

    public int NbRecipeSteps
    {
        get { return m_RecipeSteps.Count; }
    }

    /// <summary>
    /// Key of the recipe card's ingredient text, whose "{n}" are filled by the steps.
    /// </summary>
    public string IngredientKey
    {
        get { return m_IngredientKey; }
    }

    /// <summary>
    /// Key of the recipe card's instruction text, whose "{n}" are filled by the steps.
    /// </summary>
    public string InstructionKey
    {
        get { return m_InstructionKey; }
    }

    /// <summary>
    /// The first special order of this recipe not completed when it was loaded, or null.
    /// </summary>
    public SpecialOrder CurrentSpecialOrder
    {
        get { return m_CurrentSpecialOrder; }
        internal set { m_CurrentSpecialOrder = value; }
    }

    #endregion

    /// <summary>
    /// The step at that index, or null outside 0..NbRecipeSteps-1.
    /// </summary>
    public RecipeStep GetRecipeStep(int index)
    {
        return (index >= 0 && index < m_RecipeSteps.Count) ? m_RecipeSteps[index] : null;
    }
}
