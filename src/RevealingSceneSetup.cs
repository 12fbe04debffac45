/*
 * Only holds anchors: where the tool and the recipe item go, and a box the appliance buttons are
 * laid out in.
 */
using UnityEngine;

//-------------------------------------------------------------------------
/// <summary>
/// Revealing scene setup.
/// </summary>
//-------------------------------------------------------------------------
public class RevealingSceneSetup : MonoBehaviour {
	// Anchors
	public Transform m_ToolAnchor;
	public BoxCollider m_ApplianceButtonsAnchor;
	public Transform m_RecipeItemAnchor;
}
