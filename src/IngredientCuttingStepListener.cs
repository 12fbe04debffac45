/*
 * Reacts to recipe step events during the cutting step. It plays a drop sound, voice prompts for
 * the first two added items and for the first slice, and, only when the language is "EN", a queued
 * voice line naming the selected ingredient. m_NbItemAdded and m_OnSlicingOnce persist on the
 * component, so each of these prompts plays at most once per instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngredientCuttingStepListener : RecipeStepListener
{
	private int m_NbItemAdded;
	private bool m_OnSlicingOnce;

	public AudioClip m_FruitDropClip;
	

	public override void OnRecipeStepEvent<T>(RecipeStepView<T> stepView, T recipeStep, string eventName, object parameter = null)
	{
		base.OnRecipeStepEvent(stepView, recipeStep, eventName);
		
		if(null != stepView)
		{
			switch(eventName)
			{
			case "FRUIT_DROPPED":
				AudioManager.Instance.PlaySFX(m_FruitDropClip);
				break;
				
			case "ON_ITEM_ADDED":
				m_NbItemAdded++;
				// Counting continues past 2, but later additions play nothing.
				if(1 == m_NbItemAdded)
				{
					stepView.PlayCustomVO("ADD_MORE");
				}
				else if(2 == m_NbItemAdded)
				{
					stepView.PlayCustomVO("TAP_ARROW");
				}
				break;
				
			case "ON_SLICING":
				if(!m_OnSlicingOnce)
				{
					m_OnSlicingOnce = true;
					stepView.PlayCustomVO("SLICE");
				}
				break;

			case "INGREDIENT_SELECTED":
				if(LocalizationManager.Instance.Language == "EN")
				{
					string key = string.Empty;
					// A non-string payload makes this cast throw, and names not in the table leave
					// key at its initial value.
					string selectedIngredient = (string)parameter;
					switch(selectedIngredient)
					{
						case "Avocado": key = "Ingredients/SSCSS_Ingredients_Avocado"; break;
						case "Banana": key = "Ingredients/SSCSS_Ingredients_Bananas"; break;
						case "Blackberry": key = "Ingredients/SSCSS_Ingredients_Blackberries"; break;
						case "Blueberry": key = "Ingredients/SSCSS_Ingredients_Blueberries"; break;
						case "Carrot": key = "Ingredients/SSCSS_Ingredients_Carrot"; break;
						case "Cherry": key = "Ingredients/SSCSS_Ingredients_Cherries"; break;
						case "Ginger": key = "Ingredients/SSCSS_Ingredients_Ginger"; break;
						case "Kale": key = "Ingredients/SSCSS_Ingredients_Kale"; break;
						case "Mango": key = "Ingredients/SSCSS_Ingredients_Mango"; break;
						case "Cantaloup": key = "Ingredients/SSCSS_Ingredients_Cantaloupe"; break;
						case "Peach": key = "Ingredients/SSCSS_Ingredients_Peach"; break;
						case "Pineapple": key = "Ingredients/SSCSS_Ingredients_Pineapple"; break;
						case "Raspberry": key = "Ingredients/SSCSS_Ingredients_Raspberries"; break;
						case "Strawberry": key = "Ingredients/SSCSS_Ingredients_Strawberries"; break;
					}
					
					List<VOController.sVOInfo> lVORequestList = new List<VOController.sVOInfo>();
					lVORequestList.Add(new VOController.sVOInfo(key, string.Empty, false, false));
					
					// The list holds one entry, so rand is always 0 and that entry is played, with
					// m_IsQueued set before PlayVO.
					int rand = Random.Range(0, lVORequestList.Count);
					VOController.sVOInfo vo = lVORequestList[rand];
					vo.m_IsQueued = true;
					VOController.Instance.PlayVO(vo);
					
					lVORequestList.Clear();
					lVORequestList = null;
				}
				break;
			}
		}
	}
}
