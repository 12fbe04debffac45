/*
 * An icing step whose instruction and ingredient text both list the localized names of the icing
 * colors that were added, in dictionary order.
 */
using System.Collections.Generic;
using System.Security;

public class IcingRecipeStep : RevealingRecipeStep
{
	protected const string LOCALIZED_KEY_CUSTOM_ICING_COLOR = "INGREDIENT_CUSTOM_ICING_COLOR_{0}";
    protected const string LOCALIZED_KEY_CUSTOM_ICING_COLOR_GENERIC = "INGREDIENT_CUSTOM_ICING_COLOR_GENERIC";

	public IcingRecipeStep(SecurityElement child) : base(child)
	{
	}
	
	public override string GetInstruction()
	{
		string instruction = string.Empty;
		int i = 0;

        // Each key becomes INGREDIENT_CUSTOM_ICING_COLOR_ plus its enum name before localization;
        // two entries give "A, B", and none gives an empty string.
        foreach (KeyValuePair<string, float> entry in m_AddedItems)
        {
        	instruction += LocalizationManager.Instance.GetLocalizedString(string.Format(LOCALIZED_KEY_CUSTOM_ICING_COLOR, BakingEnums.AssetNameToEnum(entry.Key)));
        	// The comma goes after every entry but the last.
        	if (i < m_AddedItems.Count - 1)
        	{
        		instruction += ", ";
        	}
			i ++;
        }
		
		return instruction;
	}
	
	/// <summary>
	/// Builds the same text as GetInstruction and, unlike the cutting step's text, is not made
	/// bold.
	/// </summary>
	public override string GetIngredientText()
    {
        string ingredientText = string.Empty;
		int i = 0;
        
        foreach (KeyValuePair<string, float> entry in m_AddedItems)
        {
            ingredientText += LocalizationManager.Instance.GetLocalizedString(string.Format(LOCALIZED_KEY_CUSTOM_ICING_COLOR, BakingEnums.AssetNameToEnum(entry.Key)));
            if (i < m_AddedItems.Count - 1)
        	{
        		ingredientText += ", ";
        	}
			i ++;
        }
        
        return ingredientText;
        
    }
}
