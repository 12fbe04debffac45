using UnityEngine; 

/// <summary> 
/// 	Used by Assemble RecipeStep.
/// </summary>
public class AssembleSceneSetup : MonoBehaviour
{
	public Transform m_DessertAnchor;
}
