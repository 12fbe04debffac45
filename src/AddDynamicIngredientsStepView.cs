using System;
using System.Collections.Generic;
using UnityEngine;

/// Base of SmoothieDynamicIngredientsStepView. Must expose public OnItemTouchTap/Drag/Drop
/// because the subclass re-declares ITrayListener without implementing them.
public class AddDynamicIngredientsStepView<T> : AddIngredientsStepView<T>, ITrayListener where T : AddDynamicIngredientsRecipeStep
{
    protected virtual void OnIngredientHidden() { }
    protected void UnloadSelectedItem() { }
    protected void ShowTray() { }
    public virtual void OnItemTouchTap(ItemContainer itemContainer) { }
    public virtual void OnItemTouchDrag(ItemContainer itemContainer) { }
    public virtual void OnItemTouchDrop(ItemContainer itemContainer) { }
}
