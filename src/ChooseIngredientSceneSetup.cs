/*
 * Marks where the ingredients to choose and the bowl stand in a choose step.
 */
using UnityEngine;
using System.Collections.Generic
;
public class ChooseIngredientSceneSetup : MonoBehaviour
{
	public List<Transform> m_IngredientAnchors;
	public Transform m_BowlAnchor;
}
