using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// Base of every *RecipeStep; built by RecipeStepBuilder via Activator.CreateInstance(type, SecurityElement).
public class RecipeStep
{
    protected Dictionary<string, float> m_AddedItems;

    public RecipeStep(SecurityElement child) { }
    protected virtual void LoadStep(SecurityElement child) { }

    public Dictionary<string, object> StepParameters { get { throw new NotImplementedException(); } }
    public Dictionary<string, float> AddedItems { get { throw new NotImplementedException(); } }
    public List<string> Appliances { get { throw new NotImplementedException(); } }
    public int IngredientSectionIndex { get { throw new NotImplementedException(); } }
    public int InstructionSectionIndex { get { throw new NotImplementedException(); } }
    public virtual bool CanShowMoreApps { get { throw new NotImplementedException(); } }

    public string RetrieveComponentIDByTag(string tag) { throw new NotImplementedException(); }
    public string RecipeStepBowl(string defaultBowl = "") { throw new NotImplementedException(); }
    public string RecipeStepDessert(string defaultDessert = "") { throw new NotImplementedException(); }
    public void AddItem(string itemId, float quantity) { }
    public void RemoveItem(string itemId, float quantity) { }
    public virtual string GetIngredientText() { throw new NotImplementedException(); }
    public virtual string GetInstruction() { throw new NotImplementedException(); }
    public virtual bool ShowPausePanel() { throw new NotImplementedException(); }
    public virtual bool ShouldSkipStepOnPrevious() { throw new NotImplementedException(); }
    public static string SetTextToBold(string text) { throw new NotImplementedException(); }
}
