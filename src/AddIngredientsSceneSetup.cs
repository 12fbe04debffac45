using UnityEngine;

/// <summary>
/// One scene layout of an add-ingredients step; the recipe step's index picks which one is active.
/// </summary>
public class AddIngredientsSceneSetup : MonoBehaviour
{
    /// <summary>
    /// Holder lining up the step's ingredient objects.
    /// </summary>
    public IngredientPositioner m_IngredientPositioner;

    /// <summary>
    /// Where the ingredients stand (each at its offset from the positioner).
    /// </summary>
    public Transform m_IngredientAnchor;

    public Transform m_BowlAnchor;

    /// <summary>
    /// Whether the bowl slides in and out of the scene, or stays in place.
    /// </summary>
    public bool m_SlideBowlInOut;
}
