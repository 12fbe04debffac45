/*
 * Marks where the source and target bowls stand during a transfer step.
 */
using UnityEngine;

public class BowlTransferSceneSetup : MonoBehaviour
{
	public Transform m_BowlFromAnchor;
	public Transform m_BowlToAnchor;
}
