/*
 * Reads anchor-placement settings for a recipe step from the attributes of a SecurityElement: the
 * anchor type, an item type resolved by name, whether placed items are registered with the recipe
 * manager, a prefab path, and whether anchored items are removed on reset. Everything but
 * SelectedItem is read-only after loading.
 */
using System;
using System.Security;

using UnityEngine;

public class AddToAnchorsRecipeStep : RecipeStep 
{
	protected const string ANCHOR_TYPE_TAG       = "anchorType";
	protected const string ITEM_TYPE_TAG         = "itemType";
	protected const string ADD_TO_RECIPE_MANAGER_TAG  = "addToRecipeManager";
	protected const string ITEM_PREFAB_PATH_TAG  = "itemPrefabPath";
	protected const string REMOVE_ITEM_ON_RESET_TAG = "removeItemOnReset";
	
	// load these from XML.	
	protected string m_AnchorType;
	protected Type m_ItemType;
	protected bool m_AddToRecipeManager;
	protected string m_ItemPrefabPath = string.Empty;
	protected bool m_RemoveAnchorItemOnReset = true;
	/// <summary>
	/// Written by the anchors view each time an item is set on an anchor, so it holds the last
	/// placed item's id.
	/// </summary>
	protected string m_SelectedItem = string.Empty;

	public string AnchorType
	{
		get
		{
			return m_AnchorType;
		}
	}

	public Type ItemType
	{
		get
		{
			return m_ItemType;
		}
	}
	
	public bool AddToRecipeManager
	{
		get
		{
			return m_AddToRecipeManager;
		}
	}
	
	public string ItemPrefabPath
	{
		get
		{
			return m_ItemPrefabPath;
		}
	}

	public bool RemoveAnchorItemOnReset
	{
		get
		{
			return m_RemoveAnchorItemOnReset;
		}
	}

	public string SelectedItem
	{
		get { return m_SelectedItem; }
		set { m_SelectedItem = value; }	
	}

	public AddToAnchorsRecipeStep (SecurityElement child): base (child)
	{
	}

	protected override void LoadStep(SecurityElement child)
	{
		// Load the RecipeStep.
		base.LoadStep(child);		

		// Cleared first so a missing attribute leaves these two null, while the other fields keep
		// their initializer values.
		m_AnchorType = null;
		m_ItemType  = null;
		
		if(child.Attributes != null)
		{
			// anchor type
			if(child.Attributes.ContainsKey( ANCHOR_TYPE_TAG ))
			{	
				m_AnchorType = child.Attribute ( ANCHOR_TYPE_TAG );
			}
			
			// item type
			if(child.Attributes.ContainsKey( ITEM_TYPE_TAG ))
			{			
				// Type.GetType returns null for a name it cannot resolve, so ItemType can be null
				// even when the attribute exists.
				m_ItemType = Type.GetType( child.Attribute( ITEM_TYPE_TAG ) );		
			}
			
			//should add item to recipe manager
			if(child.Attributes.ContainsKey( ADD_TO_RECIPE_MANAGER_TAG ))
			{
				// bool.Parse accepts only "true" or "false" (case-insensitive) and throws a
				// FormatException on any other text.
				m_AddToRecipeManager = bool.Parse( child.Attribute(ADD_TO_RECIPE_MANAGER_TAG) );	
			}
			
			// item prefab name
			if(child.Attributes.ContainsKey( ITEM_PREFAB_PATH_TAG ))
			{
				m_ItemPrefabPath = child.Attribute( ITEM_PREFAB_PATH_TAG );
			}
			
			// remove anchored item on reset
			if(child.Attributes.ContainsKey( REMOVE_ITEM_ON_RESET_TAG ))
			{
				m_RemoveAnchorItemOnReset = bool.Parse(child.Attribute( REMOVE_ITEM_ON_RESET_TAG ));
			}
		}
	}
}
