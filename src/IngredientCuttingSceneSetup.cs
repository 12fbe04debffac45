/*
 * Anchors and cutting board for one cutting layout, which the cutting step view activates by
 * index.
 */
using UnityEngine;

public class IngredientCuttingSceneSetup : MonoBehaviour
{

    public RecipeItem m_CuttingBoard;
    public Transform  m_BowlAnchor;

    public Transform m_CuttingBoardAnchor;
    public Transform m_ToolAnchor;
    public Transform m_IngredientAnchor;
}
