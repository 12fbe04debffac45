using UnityEngine;
using System.Collections.Generic;


public class AddToAnchorsStepView : AddToAnchorsStepView<AddToAnchorsRecipeStep>
{
}

/// <summary>
/// Listens to the tray. A tap fills the first free anchor, and a drop fills the anchor under the
/// item.
/// </summary>
public class AddToAnchorsStepView<T> : RecipeStepView<T>, ITrayListener where T : AddToAnchorsRecipeStep	
{
	// Constants
	protected const string ANCHOR_CONTAINER_TAG = "AnchorObject";
	protected const bool DISPLAY_INGREDIENT_FROM_RIGHT = true; // Whether or not to display ingredient on the right.

	// References
	public Transform m_ContainerAnchor;	
	protected int m_CurrentAnchorId = 0;

	// SFX
	public AudioClip[] m_RandomItemSetSFX;

	// Keep references to our anchors
	protected List<RecipeItemAnchor> m_Anchors = new List<RecipeItemAnchor>();
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Delete the holder.
		if (m_Anchors != null)
		{
			m_Anchors.Clear();
			m_Anchors = null;
		}
	}

	protected override void OnStepViewLoaded(Dictionary<string, object> parameters)
	{
		base.OnStepViewLoaded(parameters);
		
		RecipeItem item = RecipeManager.Instance.GetRecipeItem(m_RecipeStep.RetrieveComponentIDByTag( ANCHOR_CONTAINER_TAG ));
		
		if( item != null && m_ContainerAnchor != null )
		{
			// hook to recipe display lifecycle
			RegisterRecipeItem(item, m_ContainerAnchor.position, m_ContainerAnchor.localScale, true, true);
		}
	}
	
	protected override void OnStepStarted()
	{
		base.OnStepStarted();
		
		// open tray for this step
		m_TrayController.OpenTray();
	}
	
	protected override void OnItemDisplayStarted()
	{
		// Anchors are searched for only after the display starts, once the container has its final
		// position.
		base.OnItemDisplayStarted ();

		// Find the anchors after the Container has been animated in,
		// this means the positions are ready.Otherwise the items on the anchors will load
		// first once the transition starts.  			
		FindAnchors();
	}

	protected override void LoadTray()
	{
		base.LoadTray();
		
		//listen for touches on tray items
		if(m_TrayController != null)
			m_TrayController.TrayListener = this;
	}
	
	/// <summary>
	/// 	Revert this view back to its initial state by:
	///     Unloading any items we loaded onto our anchors (in case the current Recipe parameters specified AddToAnchorsRecipeStep as well)
	/// </summary>
	protected override void Reset ()
	{
		base.Reset();
		
		// clear all anchors
		if (m_RecipeStep.RemoveAnchorItemOnReset)
		{
			// Try finding the anchors if we don't have them somehow.
			if (m_Anchors==null || m_Anchors.Count==0)
			{
				// FindAnchors appends without clearing, so it is called only when the list is
				// empty, to avoid duplicates.
				FindAnchors();
			}

			for(int i = 0; i < m_Anchors.Count; ++i)
			{
				if( m_Anchors[i] != null )
				{	
					m_Anchors[i].RemoveItem();
				}
			}
		}

		// reset anchors
		m_CurrentAnchorId = 0;
	}
	
	// Subclasses can override just these 2 functions if they don't
	// wish to change the behaviour of the functions above.
	protected virtual void RegisterToRecipeManager(string id, object item)
	{
		RecipeManager.Instance.RegisterRecipeItem(id, item);	
	}
	
	protected virtual void UnregisterToRecipeManager(string id, object item)
	{
		RecipeManager.Instance.UnregisterRecipeItem(id, item);
	}
	
	/// <summary>
	/// 	Loads the placing item on the first available anchor, replacing any existing item
	/// </summary>
	protected virtual void LoadAndPlaceItem(ItemContainer itemContainer, RecipeItemAnchor anchor)
	{
		if(anchor != null)
		{
			if(m_RecipeStep.AddToRecipeManager)
			{
				// unregister existing object from recipe manager
				UnregisterToRecipeManager(anchor.ItemId, anchor.Item);	
			}

			// update view step and anchor
			m_RecipeStep.RemoveItem(anchor.ItemId ,1f);
			anchor.RemoveItem();

			// load item
			object item = LoadItem(itemContainer.m_ItemId);
			
			if(item != null)
			{
				// update view step and anchor
				anchor.SetItem(itemContainer.m_ItemId, item);
				OnItemSetToAnchor(itemContainer.m_ItemId);
				// This uses anchor.ItemId, which SetItem has just set to the new item's ID.
				m_RecipeStep.AddItem(anchor.ItemId, 1f);
				
				if( m_RecipeStep.AddToRecipeManager )
				{					
					// register item with recipe manager
					RegisterToRecipeManager(itemContainer.m_ItemId, item);
				}
			}
		}
	}
	
	protected virtual void OnItemSetToAnchor(string itemID)
	{
		// display next button if all anchors are filled
		if (AreAnchorsFull())
		{
			ShowNextButton();
		}
		
		// play sfx
		if( m_RandomItemSetSFX != null && m_RandomItemSetSFX.Length > 0 )
		{
			// Random.Range with ints excludes the max, so the index stays within the array.
			int randomID = Random.Range(0, m_RandomItemSetSFX.Length);
			if(null != m_RandomItemSetSFX[randomID])
			{
				AudioManager.Instance.PlaySFX(m_RandomItemSetSFX[randomID]);
			}
		}		

		// Update the current step data to the last item added to the anchors.
		m_RecipeStep.SelectedItem = itemID;
	}

	/// <summary>
	/// 	Fills a list with all anchors of the correct type.
	/// </summary>
	protected virtual void FindAnchors()
	{
		RecipeItemAnchor[] sceneAnchors = (RecipeItemAnchor[]) FindObjectsOfType(typeof(RecipeItemAnchor));
		
		foreach(RecipeItemAnchor anchor in sceneAnchors)
		{
			if(anchor.AnchorType == m_RecipeStep.AnchorType)
			{
				// keep references to our anchors
				m_Anchors.Add(anchor);
			}
		}
	}
	
	/// <summary>
	/// 	Loops over all our anchors and picks the first available one. If none is available
	// 		we just pick the first one and override it.
	/// </summary>
	protected virtual RecipeItemAnchor FindAvailableAnchor()
	{
		// find first available anchor
		for(int i = 0; i < m_Anchors.Count; ++i)
		{
			if( m_Anchors[i] != null && m_Anchors[i].IsAvailable )
			{
				return m_Anchors[i];
			}
		}
		
		if (m_Anchors.Count == 0)
		{
			return null;
		}
		// if all anchors are already full chances are they already have a tool attached, so we just get whichever anchor is the next one on our list
		if (m_CurrentAnchorId >= m_Anchors.Count)
		{
			m_CurrentAnchorId = 0;
		}
		
		// Post-increment: returns the current index, then moves to the next.
		return m_Anchors[m_CurrentAnchorId++];
	}

	/// <summary>
	/// 	Loops over all our anchors and determines whether or not they are all filled.
	/// </summary>
	protected virtual bool AreAnchorsFull()
	{
		for(int i = 0; i < m_Anchors.Count; ++i)
		{
			if( m_Anchors[i] != null && m_Anchors[i].IsAvailable )
			{
				// if at least one anchor is empty the anchors aren't full.
				return false;
			}
		}
		
		// if we reached this point all anchors are full
		return true;
	}
	
	/// <summary>
	/// 	Loads an asset of the step's item type.
	/// </summary>
	protected virtual object LoadItem(string itemName)
	{
		if(!string.IsNullOrEmpty(itemName))
		{
			return RecipeAssetsLoader.LoadAssetItem(m_RecipeStep.ItemType, itemName, m_RecipeStep.ItemPrefabPath);
		}
		return null;
	}	

	/// <summary>
	/// 	Determines if the itemContainer is inside an anchor trigger. If that's the case
	/// 	remove any previous item set, and instantiate the tool in the anchor attached to the anchor
	/// </summary>
	protected virtual bool CheckAndSetOverAnchor(ItemContainer itemContainer)
	{
		for(int i = 0; i < m_Anchors.Count; ++i)
		{
			if( m_Anchors[i] != null  )
			{
				// check boundaries performing an AABB test
				BoxCollider boundaries = m_Anchors[i].GetComponent<BoxCollider>();
				
				// ignore z coordinates, the 'drop' point is still on the drag surface, 
				// but the boundary we are using is parented to the container, hence is slightly above it.
				Vector3 dragSurfacePosition = itemContainer.transform.position;
				// Only x and y decide the hit, because z is set to the anchor's own z before the
				// test.
				dragSurfacePosition.z = m_Anchors[i].transform.position.z;
				
				if(boundaries.bounds.Contains( dragSurfacePosition ))
				{
					// loads item and attach to anchor
					LoadAndPlaceItem(itemContainer, m_Anchors[i]);
					
					return true;
				}
			}
		}
		
		return false;
	}

	#region ITrayListener implementation
	
	public virtual void OnItemTouchTap(ItemContainer itemContainer)
	{
		LoadAndPlaceItem(itemContainer, FindAvailableAnchor());
	}
	
	public virtual void OnItemTouchDrag(ItemContainer itemContainer)
	{
		// ignore
	}
	
	public virtual void OnItemTouchDrop(ItemContainer itemContainer)
	{
		// drop happened outside our anchors, restore focus
		if (!CheckAndSetOverAnchor(itemContainer) &&  m_TrayController != null)
		{
			// A missed drop puts the tray highlight back on the last placed item.
			m_TrayController.HighlightItem( m_RecipeStep.SelectedItem );
		}
	}
	
	#endregion
}
