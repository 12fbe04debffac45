/*
 * Recipe step for mixing that also reads from its XML element which scene setup to use; its view
 * uses that index to pick a MixingSceneSetup.
 */
using System.Security;

public class MixingRecipeStep : RecipeStep {

     public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";

     protected int m_SceneSetupIndex;

     public int SceneSetupIndex { get { return m_SceneSetupIndex; } }
    
     public MixingRecipeStep( SecurityElement child ) : base( child ) {
     }

     public override bool ShouldSkipStepOnPrevious()
     {
          // Always returns true, whatever the step's state.
          return true;
     }
    
     protected override void LoadStep( SecurityElement child ) {
          base.LoadStep( child );

          if ( child.Attributes != null && child.Attributes.ContainsKey( SCENE_SETUP_INDEX_ATTRIBUTE_KEY ) ) {
               string sceneSetupIndexAttribute = child.Attribute( SCENE_SETUP_INDEX_ATTRIBUTE_KEY );
               // The field keeps its current value when the attribute is absent; TryParse sets it
               // to 0 when the text is not an integer.
               int.TryParse(sceneSetupIndexAttribute, out m_SceneSetupIndex);
          }
     }
}
