using UnityEngine;

/// <summary>
/// Visual of an ingredient that keeps its own shape inside a bowl instead of joining the mixture
/// (for example pieces that melt while stirred). The bowl's content controller creates one each time
/// such an ingredient is added, from the prefab named after the ingredient in the SpecialIngredient
/// folder, and removes the last one when the ingredient is taken out again.
/// </summary>
public class SpecialIngredient : MonoBehaviour
{
}
