/*
 * Anchor points that place the dessert, bowl and appliance in a dipping scene.
 */
using UnityEngine;

public class DippingSceneSetup : MonoBehaviour
{
    public Transform m_DessertAnchor;
    public Transform m_BowlAnchor;
	public Transform m_ApplianceAnchor;

    public bool m_MoveBowlIntoScene = true;
}
