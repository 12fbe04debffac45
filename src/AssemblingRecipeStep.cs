/*
 * Recipe step that also reads which scene setup to show from the sceneSetupIndex attribute.
 */
using System.Security;

public class AssemblingRecipeStep : RecipeStep 
{
	public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";
	
	protected int m_SceneSetupIndex;

	public int SceneSetupIndex
	{
		get
		{
			return m_SceneSetupIndex;
		}
	}
	
	public AssemblingRecipeStep (SecurityElement child): base (child)
	{
	}

	protected override void LoadStep(SecurityElement child)
	{
		// Load the RecipeStep.
		base.LoadStep(child);

		if( child.Attributes != null && child.Attributes.ContainsKey( SCENE_SETUP_INDEX_ATTRIBUTE_KEY ) )
		{
			string index = child.Attribute( SCENE_SETUP_INDEX_ATTRIBUTE_KEY );
			// TryParse writes 0 on failure, so unparsable text selects setup 0.
			int.TryParse(index, out m_SceneSetupIndex);
		}		
	}
}
