/*
 * Drives the voice prompts for the add-ingredients step of a recipe. The move and tilt prompts
 * each play at most once for the life of this listener. Selecting an ingredient plays one clip
 * chosen at random. Three pools of English info clips are filled in Awake and emptied in
 * OnDestroy. They are mixed into the random choice only when the language is "EN"; otherwise only
 * the ingredient's own clip can play.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddDynamicIngredientsStepListener : RecipeStepListener
{
	/// <summary>
	/// Once-only guards: after a prompt has played, its flag stays true, so the prompt never
	/// repeats while this component lives.
	/// </summary>
	private bool m_MovePromptPlayed = false;
	private bool m_TiltPromptPlayed = false;

	/// <summary>
	/// General info clips. They join the selection pool for every English ingredient choice,
	/// alongside the singular or plural pool.
	/// </summary>
	private List<VOController.sVOInfo> m_GenericVOs = new List<VOController.sVOInfo>();
	private List<VOController.sVOInfo> m_SingularVOs = new List<VOController.sVOInfo>();
	private List<VOController.sVOInfo> m_PluralVOs = new List<VOController.sVOInfo>();

	protected void Awake()
	{
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_1", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_2", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_3", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_4", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_5", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_6", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_7", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_8", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_9", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_10", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_11", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_12", string.Empty));
		m_GenericVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_generic_13", string.Empty));

		m_SingularVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_singular_1", string.Empty));
		m_SingularVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_singular_2", string.Empty));
		m_SingularVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_singular_3", string.Empty));

		m_PluralVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_plural_1", string.Empty));
		m_PluralVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_plural_2", string.Empty));
		m_PluralVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_plural_3", string.Empty));
		m_PluralVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_plural_4", string.Empty));
		m_PluralVOs.Add(new VOController.sVOInfo("Ingredients/SSCSS_Ingredients_info_plural_5", string.Empty));
	}

	protected void OnDestroy()
	{
		m_GenericVOs.Clear();
		m_GenericVOs = null;
		m_SingularVOs.Clear();
		m_SingularVOs = null;
		m_PluralVOs.Clear();
		m_PluralVOs = null;
	}

	// RecipeStepListener
	public override void OnRecipeStepEvent<T>(RecipeStepView<T> stepView, T recipeStep, string eventName, object parameter = null)
	{
		base.OnRecipeStepEvent<T>(stepView, recipeStep, eventName, null);
		// With no step view there is nothing to prompt through, so every event is ignored.
		if (stepView != null)
		{
			switch (eventName)
			{
				case "ON_ITEM_CHOSEN":
					if (!m_MovePromptPlayed)
					{
						m_MovePromptPlayed = true;
						stepView.PlayCustomVO("MOVE_TO_BLENDER");
					}
					break;
				case "ON_INGREDIENT_READY_TO_POUR":
					// Only a tiltable ingredient triggers the tilt prompt. Any other parameter, or
					// a null one, leaves the flag unset, so a later tiltable ingredient can still
					// trigger it.
					if(!m_TiltPromptPlayed && parameter != null && parameter is TiltableIngredientObject)
					{
						m_TiltPromptPlayed = true;
						stepView.PlayCustomVO("TILT");
					}
					break;
				case "INGREDIENT_SELECTED":
					// Names default to singular; only Honey and PeanutButter keep that default. An
					// unlisted or non-string parameter matches no case, so voPath stays empty and
					// the pool's first entry has an empty path.
					bool isSingular = true;
					string voPath = string.Empty;
					switch(parameter as string)
					{
						case "Chia":
							voPath = "Ingredients/SSCSS_Ingredients_Chiaseeds";
							isSingular = false;
							break;
						case "WhiteChocolate":
							voPath = "Ingredients/SSCSS_Ingredients_Whitechocolat";
							isSingular = false;
							break;
						case "DarkChocolate":
							voPath = "Ingredients/SSCSS_Ingredients_Darkchocolate";
							isSingular = false;
							break;
						case "MilkChocolate":
							voPath = "Ingredients/SSCSS_Ingredients_Milkchocolate";
							isSingular = false;
							break;
						case "Flax":
							voPath = "Ingredients/SSCSS_Ingredients_Flaxseeds";
							isSingular = false;
							break;
						case "Hazelnut":
							voPath = "Ingredients/SSCSS_Ingredients_Hazelnuts";
							isSingular = false;
							break;
						case "Honey":
							voPath = "Ingredients/SSCSS_Ingredients_Honey";
							break;
						case "Spinach":
							voPath = "Ingredients/SSCSS_Ingredients_Babyspinach";
							isSingular = false;
							break;
						case "PeanutButter":
							voPath = "Ingredients/SSCSS_Ingredients_Peanutbutter";
							break;
					}

					List<VOController.sVOInfo> voInfos = new List<VOController.sVOInfo>();
					// The ingredient's own name clip is always the first entry, so the pool is
					// never empty and the random pick below always has an index.
					voInfos.Add(new VOController.sVOInfo(voPath, string.Empty));

					// ONLY FOR EN
					if(LocalizationManager.Instance.Language == "EN")
					{
						// Derives the info clip path by adding "_info" to the ingredient's path,
						// with two extra flags set to false.
						voInfos.Add(new VOController.sVOInfo(voPath + "_info", string.Empty, false, false));
						voInfos.AddRange(m_GenericVOs);
						if (isSingular)
						{
							voInfos.AddRange(m_SingularVOs);
						}
						else
						{
							voInfos.AddRange(m_PluralVOs);
						}
					}

					// Random.Range with integers excludes the upper bound, so every entry is
					// equally likely. For English Chia the pool holds 1 name + 1 info + 13 generic
					// + 5 plural = 20 entries, so the name clip plays 1 time in 20. In any other
					// language the count is 1 and index 0 is always chosen.
					int randomIndex = Random.Range(0, voInfos.Count);
					VOController.Instance.PlayVO(voInfos[randomIndex]);
					voInfos.Clear();
					voInfos = null;
					break;
			}
		}
	}
}
