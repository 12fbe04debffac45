/*
 * On load and on regaining focus, reads the "GalleryVersionKey" parameter to set which sharing
 * buttons show and, for the kid gallery, to play a random voice-over. Without that key, GainFocus
 * stops the music instead. Ingredient and instruction text come from the base view except for
 * "FruitPops", whose ingredients are summed across its cutting and dynamic-add steps, and whose
 * French instructions get articles filled in per fruit. Clicks arrive through OnNotify, and the
 * email result comes back later through a sharing callback that removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Final recipe card of every recipe. It builds the fruit pops' ingredient and instruction text and hides
/// the sharing buttons in the kids' version.
/// </summary>
public class CustomFinalStepView : FinalStepView<CustomFinalRecipeStep>
{
	/// <summary>
	/// Prepended to the entry picked from m_KidsVersionVOsPath to build the path given to
	/// VOController.
	/// </summary>
	protected const string VOS_PATH_PREFIX = "General/Instructions/";

	/// <summary>
	/// Relative voice-over paths for the kid gallery; when the list is empty, PlayRandomVO plays
	/// nothing.
	/// </summary>
	public List<string> m_KidsVersionVOsPath = new List<string>();

	protected override void Start()
	{
		base.Start();
		
		// With no manager or no recipe loaded, telemetry is skipped rather than dereferencing
		// null.
		if (!RecipeManager.IsInstanceNull && RecipeManager.Instance.Recipe != null)
			Telemetry.GameEventsrecipescomplete(RecipeManager.Instance.Recipe.RecipeName);
	}

	public override void OnViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnViewLoaded(parameters);
		
		if (parameters.ContainsKey("GalleryVersionKey"))
		{
			string galleryVersion = (string) parameters["GalleryVersionKey"];
			// Any value other than "KidGalleryVersion" gets the non-kid layout and no voice-over.
			UpdateSharingUI(galleryVersion.Equals("KidGalleryVersion"));
			PlayRandomVO(galleryVersion.Equals("KidGalleryVersion"));
		}
	}
	
	public override void GainFocus (Dictionary<string, object> parameters)
	{
		base.GainFocus(parameters);

		if (parameters.ContainsKey("GalleryVersionKey"))
		{
			string galleryVersion = (string) parameters["GalleryVersionKey"];
			UpdateSharingUI(galleryVersion.Equals("KidGalleryVersion"));
			PlayRandomVO(galleryVersion.Equals("KidGalleryVersion"));
		}
		else
		{
			AudioManager.Instance.StopMusic();
		}
	}
	
	protected override string GetIngredients()
	{
		switch (RecipeManager.Instance.Recipe.RecipeName)
		{
			case "FruitPops":
				return GetFruitPopIngredient();
			default:
				return base.GetIngredients();
		}
	}
	
	protected override string GetInstructions()
	{
		switch (RecipeManager.Instance.Recipe.RecipeName)
		{
			case "FruitPops":
				return GetFruitPopInstructions();
			default:
				return base.GetInstructions();
		}
	}
	
	public override void OnNotify(ISubject subject, object args)
	{
		base.OnNotify(subject, args);

		// The button ID is cast to eStepButtons to pick the action; IDs without a case get only
		// the base handling.
		if (subject is UIButton && args is ButtonComponent.ButtonState && (int) args == (int) ButtonComponent.ButtonState.CLICKED)
		{
			switch ((eStepButtons) (subject as UIButton).m_UIButtonID)
			{
				case eStepButtons.PARENTPAGE:
				{
					Telemetry.ParentPageClicked(MORE_APPS_LOCATION);
					break;
				}
				case eStepButtons.EMAIL:
				{
					if (SharingManager.Instance.CanSendEmail())
					{
						// The handler removes itself on its first result, so it reacts to one
						// sharing outcome per subscription.
						SharingManager.Instance.m_SharingResult += OnEmailSentCallBack;
					}
					else
					{
						GenericFunctions.Instance.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("EMAIL_ERROR_MSG"));
					}
					break;
				}
			}
		}
	}
	
	protected void PlayRandomVO(bool isKidVersion)
	{
		if (isKidVersion && m_KidsVersionVOsPath.Count > 0)
		{
			VOController.Instance.StopVO();
			// Random.Range with int arguments excludes the upper bound, so with 3 paths the index
			// is 0, 1 or 2.
			string voPath = VOS_PATH_PREFIX + m_KidsVersionVOsPath[UnityEngine.Random.Range(0, m_KidsVersionVOsPath.Count)];
			VOController.Instance.PlayVO(new VOController.sVOInfo(voPath, null, false, true));
		}
	}
	
	private void UpdateSharingUI(bool isKidVersion)
	{
		m_EmailButton.gameObject.SetActive(!isKidVersion);
		m_FacebookButton.gameObject.SetActive(!isKidVersion);
		m_SaveButton.gameObject.SetActive(!isKidVersion);
		// Email, Facebook and save show only outside the kid version; the parent corner shows only
		// inside it and only when the parent page is enabled.
		m_ParentCornerButton.gameObject.SetActive(isKidVersion && GameConstants.PARENT_PAGE_ENABLED);
	}
	
	private void OnEmailSentCallBack(SharingManager.sSharingDelegate result)
	{
		SharingManager.Instance.m_SharingResult -= OnEmailSentCallBack;
		
		// Only a successful, sent result shows a message; other outcomes show nothing here.
		if (result.result == SharingManager.eSharingResult.SUCCESS && result.description == SharingManager.eSharingDescription.SENT)
		{
			GenericFunctions.Instance.ShowMessageBox(LocalizationManager.Instance.GetLocalizedString("EMAIL_SUCCESS"));
		}
	}
	
	protected virtual string GetFruitPopIngredient()
	{
		string ingredients = string.Empty;
		
		// Per-name totals: cut fruits and added ingredients are kept apart, and each map becomes
		// one bullet line.
		Dictionary<string, RecipeIngredient> cuttedIngredients = new Dictionary<string, RecipeIngredient>();
		Dictionary<string, RecipeIngredient> addedIngredients = new Dictionary<string, RecipeIngredient>();
		for (int i = 0 ; i < RecipeManager.Instance.Recipe.NbRecipeSteps ; ++i)
		{
			RecipeStep recipeStep = RecipeManager.Instance.Recipe.GetRecipeStep(i);
			if (recipeStep is FruitPopIngredientCuttingRecipeStep)
			{
				CombineIngredients((recipeStep as FruitPopIngredientCuttingRecipeStep).AddedIngredients, ref cuttedIngredients);
			}
			else if (recipeStep is AddDynamicIngredientsRecipeStep && (recipeStep as AddDynamicIngredientsRecipeStep).IngredientSectionIndex != 0)
			{
				// Steps whose ingredient section index is 0 are left out of the added-ingredients
				// total.
				CombineIngredients((recipeStep as AddDynamicIngredientsRecipeStep).AddedIngredientsForInstruction, ref addedIngredients);
			}
		}
		
		// Each bullet ends with newline, slash, newline, and the base ingredient text follows both
		// bullets.
		ingredients += "• " + IngredientCuttingRecipeStep.GetIngredientText(cuttedIngredients) + "\n/\n";
		ingredients += "• " + AddIngredientsRecipeStep.GetIngredientText(addedIngredients) + "\n/\n";
		
		return ingredients + base.GetIngredients();
	}
	
	protected virtual string GetFruitPopInstructions()
	{
		// Only "FR" and "FR_CA" get article substitution; other languages return the base
		// instructions as they are.
		if (LocalizationManager.Instance.Language == "FR" || LocalizationManager.Instance.Language == "FR_CA")
		{
			// Sized for three cutting steps, in recipe order; slot i fills placeholder {i+7}, so
			// fruits map to {7}, {8} and {9}.
			string[] fruitList = new string[3];
			int fruitCount = 0;
			for (int i = 0 ; i < RecipeManager.Instance.Recipe.NbRecipeSteps ; ++i)
			{
				RecipeStep recipeStep = RecipeManager.Instance.Recipe.GetRecipeStep(i);
				if (recipeStep is FruitPopIngredientCuttingRecipeStep)
				{
					fruitList[fruitCount] = recipeStep.GetIngredientText();
					fruitCount += 1;
				}
			}
			
			string instructions = base.GetInstructions();
			for (int i = 0 ; i < fruitList.Length ; ++i)
			{
				// Known names get fixed articles; otherwise the last character decides: a text
				// ending in 'e' gets "la ", one ending in 's' gets "les ", and any other ending
				// leaves the placeholder. For example, a second fruit ending in 's' turns {8} into
				// "les ".
				switch (fruitList[i])
				{
					case "@banane" : instructions = instructions.Replace("{" + (i+7) + "}", "la "); break;
					case "@bleuets" :
					case "@cerises" :
					case "@framboises" :
					case "@fraises" :
					case "@myrtilles" : instructions = instructions.Replace("{" + (i+7) + "}", "les "); break;
					case "@ananas" : instructions = instructions.Replace("{" + (i+7) + "}", "l'"); break;
					default :
						if (fruitList[i][fruitList[i].Length - 1] == 'e')
							instructions = instructions.Replace("{" + (i+7) + "}", "la ");
						else if (fruitList[i][fruitList[i].Length - 1] == 's')
							instructions = instructions.Replace("{" + (i+7) + "}", "les ");
						break;
				}
			}
			
			return instructions;
		}
		
		return base.GetInstructions();
	}

	protected virtual void CombineIngredients(Dictionary<string, RecipeIngredient> toAddIngredientsList, ref Dictionary<string, RecipeIngredient> addedToDateList)
	{
		// Combine added ingredients
		foreach (KeyValuePair<string, RecipeIngredient> ingredientToAdd in toAddIngredientsList)
		{
			// Matching keys add to the stored quantity through AddQuantity; new keys are inserted
			// with the incoming value.
			if (addedToDateList.ContainsKey(ingredientToAdd.Key))
				addedToDateList[ingredientToAdd.Key].AddQuantity(ingredientToAdd.Value.Quantity);
			else
				addedToDateList.Add(ingredientToAdd.Key, ingredientToAdd.Value);
		}
	}
}
