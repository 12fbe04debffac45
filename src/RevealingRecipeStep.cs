using UnityEngine;
using System.Xml.Serialization;
using System.Security;
using System.Globalization;

//-------------------------------------------------------------------------
/// <summary>
/// Revealing recipe step.
/// </summary>
//-------------------------------------------------------------------------
public class RevealingRecipeStep : RecipeStep {
	// constants
	public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";
	public const string REVEALING_COMPLETION_THRESHOLD_KEY = "completionThreshold";
	public const string CANVAS_PARENT_KEY = "canvasParent";

	// private variables
	protected int m_SceneSetupIndex;
	protected float m_CompletionThreshold;
	protected string m_CanvasParent;

	// accessors
	public int SceneSetupIndex {
		get {
			return m_SceneSetupIndex;
		}
	}

	public float CompletionThreshold {
		get {
			return m_CompletionThreshold;
		}
	}

	public string CanvasParent {
		get {
			return m_CanvasParent;
		}
	}

	/// <summary>
	/// Built from an XML element. Its attributes are read in LoadStep.
	/// </summary>
	public RevealingRecipeStep(SecurityElement child)
		: base(child) {
	}
	
	// Load step.
	protected override void LoadStep(SecurityElement child) {
		base.LoadStep(child);

		// Retrieves the attributes of the child.
		if (child.Attributes != null) {
			// Load the default scene setup to be used	
			if (child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY)) {
				string indexText = child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY);
				// A missing or unparsable attribute leaves the index at 0, which is the first
				// scene setup.
				int.TryParse(indexText, out m_SceneSetupIndex);
			}

			// Gets the completion threshold to determine if the step is completed
			if (child.Attributes.ContainsKey(REVEALING_COMPLETION_THRESHOLD_KEY)) {
				string thresholdText = child.Attribute(REVEALING_COMPLETION_THRESHOLD_KEY);
				// An unparsable threshold becomes 0. This value is only the fallback the view
				// passes to the configuration lookup.
				float.TryParse(thresholdText, NumberStyles.Float, CultureInfo.InvariantCulture, out m_CompletionThreshold);
			}

			// Gets the parent of the canvas.
			if (child.Attributes.ContainsKey(CANVAS_PARENT_KEY)) {
				// Left null when absent. The view then takes every RevealingCanvas in the scene.
				m_CanvasParent= child.Attribute(CANVAS_PARENT_KEY);
			}
		}
	}
}
