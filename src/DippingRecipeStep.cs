/*
 * Reads a dipping step's settings from its XML element: which scene setup the view uses and
 * whether the dip is done with the appliance instead of the dessert.
 */
using UnityEngine;
using System.Security;

public class DippingRecipeStep : RecipeStep
{
    public const string SCENE_SETUP_INDEX_ATTRIBUTE_KEY = "sceneSetupIndex";
    public const string USE_APPLIANCE_ATTRIBUTE_KEY = "useApplianceForDipping";

    protected int m_SceneSetupIndex;
	protected bool m_UseApplianceForDipping;

	public DippingRecipeStep(SecurityElement child) : base(child)
	{
	}

    public int SceneSetupIndex
    {
        get { return m_SceneSetupIndex; }
    }
	
	public bool UseApplianceForDipping
	{
		get { return m_UseApplianceForDipping; }
	}

    protected override void LoadStep(SecurityElement child)
    {
        base.LoadStep(child);     

		if (child.Attributes != null)
		{
	        if (child.Attributes.ContainsKey(SCENE_SETUP_INDEX_ATTRIBUTE_KEY)) {
	            string sceneSetupIndexString = child.Attribute(SCENE_SETUP_INDEX_ATTRIBUTE_KEY);
	            // A value that is not a number leaves the index at 0, because TryParse writes 0
	            // when it fails. For example, "abc" selects scene setup 0.
	            int.TryParse(sceneSetupIndexString, out m_SceneSetupIndex);
	        }
			
			if (child.Attributes.ContainsKey(USE_APPLIANCE_ATTRIBUTE_KEY))
			{
				// Unlike the index, a value other than true or false (in any letter case) throws a
				// FormatException here instead of falling back to false.
				m_UseApplianceForDipping = bool.Parse( child.Attribute(USE_APPLIANCE_ATTRIBUTE_KEY) );
			}
		}
    }
}
