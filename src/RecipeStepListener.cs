/*
 * Base for recipe step observers; by default every event is ignored.
 */
using UnityEngine;

public class RecipeStepListener : MonoBehaviour
{
    public virtual void OnRecipeStepEvent<T>(RecipeStepView<T> stepView, T recipeStep, string eventName, object parameter = null) where T : RecipeStep
    {

    }
}
