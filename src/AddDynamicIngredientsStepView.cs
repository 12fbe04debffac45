using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Add step where the player picks the ingredients from the tray, one at a time: the step's
/// ingredients fill the tray, the picked one slides in, is dragged and poured into the bowl like any
/// ingredient object (into the bowl, the recipe and the step), then slides out, and the tray opens
/// again.
/// </summary>
public class AddDynamicIngredientsStepView<T> : AddIngredientsStepView<T>, ITrayListener where T : AddDynamicIngredientsRecipeStep
{
    #region Constants

    public const string EVENT_ON_ITEM_CHOSEN = "ON_ITEM_CHOSEN";
    public const string EVENT_INGREDIENT_SELECTED = "INGREDIENT_SELECTED";

    #endregion

    #region Members

    /// <summary>
    /// The ingredient picked from the tray, until it is unloaded.
    /// </summary>
    protected IngredientObject m_SelectedIngredientObject;

    #endregion

    #region MonoBehaviour

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_SelectedIngredientObject = null;
    }

    #endregion

    #region RecipeStepView

    protected override void LoadTray()
    {
        base.LoadTray();

        if (m_TrayController != null)
        {
            m_TrayController.TrayListener = this;
            if (m_RecipeStep != null)
            {
                m_TrayController.AddItems(m_RecipeStep.ToAddIngredientsList.Keys);
            }
        }
    }

    protected override void OnStepStarted()
    {
        base.OnStepStarted();

        ShowTray();
    }

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (subject is IngredientObject && (IngredientObject)subject == m_SelectedIngredientObject && args is RecipeItem.eItemState)
        {
            switch ((RecipeItem.eItemState)args)
            {
                case RecipeItem.eItemState.DISPLAYED:
                    // Slid in: the player can drag it.
                    m_SelectedIngredientObject.IsActive = true;
                    m_SelectedIngredientObject.m_TouchableObject.IsDraggable = true;
                    break;

                case RecipeItem.eItemState.HIDDEN:
                    OnIngredientHidden();
                    break;
            }
        }
    }

    /// <summary>
    /// Going back also takes the poured ingredients out of the recipe and unloads the picked one.
    /// </summary>
    protected override void Reset()
    {
        if (m_RecipeStep != null)
        {
            foreach (RecipeIngredient ingredient in m_RecipeStep.AddedIngredientsForInstruction.Values)
            {
                RecipeManager.Instance.RemoveIngredientFromRecipe(ingredient.IngredientType, ingredient.Quantity);
            }
        }

        UnloadSelectedItem();

        base.Reset();
    }

    #endregion

    #region AddIngredientsStepView

    /// <summary>
    /// The step's ingredients are the tray's choices: none is created when the step loads.
    /// </summary>
    protected override void CreateIngredientFromXml(string ingredientType)
    {
    }

    /// <summary>
    /// The picked ingredient is poured: it slides out.
    /// </summary>
    protected override void OnIngredientAnimationOver(IngredientObject ingredientObject)
    {
        InactivityManager.Instance.RemoveInactivityObject(ingredientObject.gameObject);
        m_ItemPositionner.HideSingleItem(ingredientObject);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The poured ingredient has slid out: it is unloaded and the tray opens again; once something
    /// was poured the player may also go on to the next step.
    /// </summary>
    protected virtual void OnIngredientHidden()
    {
        UnloadSelectedItem();
        ShowTray();

        if (m_RecipeStep.AddedIngredientsForInstruction.Count > 0)
        {
            ShowNextButton();
        }
    }

    /// <summary>
    /// Destroys the picked ingredient object.
    /// </summary>
    protected void UnloadSelectedItem()
    {
        if (m_SelectedIngredientObject == null)
        {
            return;
        }

        IngredientObject ingredientObject = m_SelectedIngredientObject;
        m_SelectedIngredientObject = null;

        ingredientObject.UnregisterObserver(this);
        if (m_IngredientObjects != null)
        {
            m_IngredientObjects.Remove(ingredientObject);
        }
        if (m_ItemPositionner != null)
        {
            m_ItemPositionner.UnregisterItem(ingredientObject);
        }
        if (m_UniqueSelectedIngredientObject == ingredientObject)
        {
            m_UniqueSelectedIngredientObject = null;
        }

        Destroy(ingredientObject.gameObject);
    }

    /// <summary>
    /// Opens the tray.
    /// </summary>
    protected void ShowTray()
    {
        if (m_TrayController != null)
        {
            m_TrayController.OpenTray();
        }
    }

    /// <summary>
    /// Loads the picked ingredient, which slides in at the ingredient anchor, and closes the tray.
    /// Nothing happens while a picked ingredient is still in the scene.
    /// </summary>
    protected virtual void ChooseIngredient(string ingredientType)
    {
        if (m_SelectedIngredientObject != null || !m_RecipeStep.ToAddIngredientsList.ContainsKey(ingredientType))
        {
            return;
        }

        if (m_TrayController != null)
        {
            m_TrayController.CloseTray();
        }

        m_SelectedIngredientObject = LoadIngredients(m_RecipeStep.ToAddIngredientsList[ingredientType]);
        m_SelectedIngredientObject.IsActive = false;
        m_SelectedIngredientObject.RegisterObserver(this);

        RegisterRecipeItem(m_SelectedIngredientObject, SceneSetup.m_IngredientAnchor.position + m_SelectedIngredientObject.transform.localPosition, SceneSetup.m_IngredientAnchor.localScale, !m_DisplayIngredientOnRight, true);
        m_ItemPositionner.DisplaySingleItem(m_SelectedIngredientObject);

        InactivityManager.Instance.AddInactivityObject(m_SelectedIngredientObject.gameObject);

        SendEvent(EVENT_ON_ITEM_CHOSEN, ingredientType);
        SendEvent(EVENT_INGREDIENT_SELECTED, ingredientType);
    }

    #endregion

    #region ITrayListener

    public virtual void OnItemTouchTap(ItemContainer itemContainer)
    {
        ChooseIngredient(itemContainer.m_ItemId);
    }

    public virtual void OnItemTouchDrag(ItemContainer itemContainer)
    {
    }

    public virtual void OnItemTouchDrop(ItemContainer itemContainer)
    {
        ChooseIngredient(itemContainer.m_ItemId);
    }

    #endregion
}
