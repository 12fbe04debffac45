/*
 * Holds a single sparkle object reference, assigned from the inspector.
 */
using UnityEngine;

public class StarSparkles : MonoBehaviour {
	
    public GameObject m_StarSparkle = null;

}
