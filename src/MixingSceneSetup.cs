/*
 * Scene anchors for the bowl and the mixing tool, plus a bowl-entry flag.
 */
using UnityEngine;

public class MixingSceneSetup : MonoBehaviour {

	public Transform 	m_BowlAnchor;
	public Transform	m_MixToolStartAnchor;
	public Transform	m_MixToolFadeAnchor;
	public bool 		m_MoveBowlIntoScene = true;

}
