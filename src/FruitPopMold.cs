using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fruit pop mold: a bowl that takes cut fruit, juices poured in layers, and sticks placed on its
/// stick anchors. The fruit pop copies its fruit layers, liquid colours and sticks from it.
/// </summary>
public class FruitPopMold : Bowl
{
    #region Constants
    protected const string STICK_ANCHOR_ID = "StickAnchor";
    #endregion

    #region Private variables
    private List<string> m_LiquidLayers = new List<string>();
    #endregion

    #region Accessors
    /// <summary>
    /// The fruits cut into this mold, one entry per piece, in the order of the recipe's cutting steps
    /// (a fruit added twice gives two layers).
    /// </summary>
    public List<string> FruitLayers
    {
        get
        {
            List<string> fruitLayers = new List<string>();
            Recipe recipe = RecipeManager.Instance.Recipe;
            for (int i = 0; i < recipe.NbRecipeSteps; ++i)
            {
                FruitPopIngredientCuttingRecipeStep cuttingStep = recipe.GetRecipeStep(i) as FruitPopIngredientCuttingRecipeStep;
                if (cuttingStep != null && IsStepBowl(cuttingStep))
                {
                    foreach (KeyValuePair<string, RecipeIngredient> fruit in cuttingStep.AddedIngredients)
                    {
                        for (int piece = 0; piece < (int)System.Math.Round(fruit.Value.Quantity); ++piece)
                        {
                            fruitLayers.Add(fruit.Key);
                        }
                    }
                }
            }
            return fruitLayers;
        }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// The stick sprites placed on the mold's stick anchors (the first child of each anchored item),
    /// whether the mold is shown or not.
    /// </summary>
    public List<BudgeSprite> GetStick()
    {
        List<RecipeItemAnchor> anchors = new List<RecipeItemAnchor>();
        CollectAnchors(transform, anchors);

        List<BudgeSprite> sticks = new List<BudgeSprite>();
        foreach (RecipeItemAnchor anchor in anchors)
        {
            if (anchor.AnchorType == STICK_ANCHOR_ID && !anchor.IsAvailable && anchor.Item != null)
            {
                Transform stickItem = anchor.Item is Component ? ((Component)anchor.Item).transform : ((GameObject)anchor.Item).transform;
                sticks.Add(stickItem.GetChild(0).GetComponent<BudgeSprite>());
            }
        }
        return sticks;
    }

    /// <summary>
    /// One colour per juice poured into the mold, in pouring order: the juice ingredient's tint.
    /// </summary>
    public List<Color> GetLiquidColors()
    {
        List<Color> colors = new List<Color>();
        foreach (string juice in m_LiquidLayers)
        {
            colors.Add(RecipeManager.Instance.Ingredients[juice].Tint);
        }
        return colors;
    }

    /// <summary>
    /// A juice starts being poured into the mold: it makes a new liquid layer.
    /// </summary>
    public void OnAddIngredient(string ingredientType)
    {
        m_LiquidLayers.Add(ingredientType);
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Whether the step's bowl is this mold.
    /// </summary>
    private bool IsStepBowl(RecipeStep step)
    {
        RecipeItem bowl;
        return RecipeManager.Instance.BowlsInRecipe.TryGetValue(step.RecipeStepBowl(string.Empty), out bowl) && bowl == this;
    }

    /// <summary>
    /// The anchors in the hierarchy, depth first, inactive children included.
    /// </summary>
    private static void CollectAnchors(Transform root, List<RecipeItemAnchor> anchors)
    {
        RecipeItemAnchor anchor = root.GetComponent<RecipeItemAnchor>();
        if (anchor != null)
        {
            anchors.Add(anchor);
        }
        for (int i = 0; i < root.childCount; ++i)
        {
            CollectAnchors(root.GetChild(i), anchors);
        }
    }
    #endregion
}
