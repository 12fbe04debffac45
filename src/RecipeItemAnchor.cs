using UnityEngine;

/// <summary>
/// 	Anchor box for recipe items.
/// </summary>
// NOTE: You can create your own anchors, just make sure you have a collider  
// and you set its size to accommodate your content item
[RequireComponent(typeof(BoxCollider))]
public class RecipeItemAnchor : MonoBehaviour
{
	// allows you to define different anchors (which can be used differently depending on the usecase)
	[SerializeField]
	protected string m_AnchorType = string.Empty;
	
	// content item currently in this anchor
	protected object m_Item;

	// store id of item, useful for querying recipe information 
	// and to find which item to remove if necessary.
	protected string m_ItemId; 
	
	// is this anchor currently free to hold an item ?
	protected bool   m_Available = true;

	public bool IsAvailable 
	{
		get { return m_Available; } 
	}
	
	public object Item
	{
		get { return m_Item; }
	}
	
	public string ItemId
	{
		get { return m_ItemId; }
	}
	
	// arbitrary type, defined in external directories or xml.
	public string AnchorType
	{
		get { return m_AnchorType; }
	}
	
	/// <summary>
	/// 	Parents item to anchor, centers it, and mark anchor as unavailable
	/// </summary>
	public virtual void SetItem(string id, object item)
	{
		// cleanup any previous candidates.
		RemoveItem();
		
		// flag as used and update references
		m_Available = false;
		m_Item = item;		
		m_ItemId = id;
		
		// center recipe item
		if(item != null)
		{
			if( item is Component )
			{
				Component component = m_Item as Component;
				component.transform.parent = transform;
				component.transform.localPosition = Vector3.zero;
				component.transform.localEulerAngles = Vector3.zero;
				component.transform.localScale = Vector3.one;
			}
			else
			{
				((GameObject)m_Item).transform.parent = transform;
				((GameObject)m_Item).transform.localPosition = Vector3.zero;
				((GameObject)m_Item).transform.localEulerAngles = Vector3.zero;
				((GameObject)m_Item).transform.localScale = Vector3.one;
			}
		}
	}
	
	/// <summary>
	/// 	Destroys current item and mark anchor as again, ready to host another item.
	/// </summary>
	public virtual void RemoveItem()
	{
		if(m_Item != null)
		{
			if( m_Item is Component )
			{
				Component component = m_Item as Component;
				DestroyImmediate(component.gameObject);
			}
			else
			{
				// Any item that is not a Component is assumed to be a GameObject.
				DestroyImmediate(m_Item as GameObject);
			}
			
			
			// mark item as available again
			m_Available = true;
			
			// m_ItemId is left as it was. IsAvailable is what callers check.
			m_Item = null;

			if (HardwareManager.Instance.IsLowEndDevice())
			{
				// On low-end devices, memory is freed at once after each removal, at a cost in
				// frame time.
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
			
		}
	}
}
