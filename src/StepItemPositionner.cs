/*
 * Slides registered recipe items on and off screen with iTween and tells observers through eEvents
 * when a batch is done. m_MovingItems holds the items whose tweens are still running; each
 * completion callback removes one. When the list empties in DISPLAYING or HIDDING, the state
 * returns to IDLE and ItemsDisplayed or ItemsHidden is sent. Hiding has two phases: OnStepChange
 * collects the items into CHECK_HIDDING, and Update starts their tweens only once every one is
 * ready to exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StepItemPositionner : SubjectObserver
{
	// Enums
	public enum eEvents
	{
		ItemsDisplayed,
		ItemsHidden,
		ItemDisplayStarted,
	}
	
	public enum eStates
	{
		IDLE,
		DISPLAYING,
		/// <summary>
		/// Waiting for every collected item to be ready to exit; Update polls this state each
		/// frame.
		/// </summary>
		CHECK_HIDDING,
		HIDDING
	}

	// Constants
	public const float ITEM_HIDDEN_BUFFER = 10.0F;
	public const float ITEM_MOVEMENT_VELOCITY = 650.0F;
	public const float ITEM_DEFAULT_OFFSET = 200;
	
	// Public Variables
	public AudioClip m_ItemAppearSFX;
	public AudioClip m_ItemDisappearSFX;
	public float m_ItemMovementVelocity = ITEM_MOVEMENT_VELOCITY;
	
	protected eStates m_CurrentState;
	protected List<RecipeItem> m_RegisteredItems = new List<RecipeItem>();
	protected List<RecipeItem> m_MovingItems = new List<RecipeItem>();
	
	protected override void OnDestroy() {
		
		base.OnDestroy();
		
		if (m_RegisteredItems != null) {
			m_RegisteredItems.Clear();
			m_RegisteredItems = null;	
		}
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if (PauseManager.Instance.IsPaused) {
			return;
		}

		if (m_CurrentState == eStates.CHECK_HIDDING) {
			bool canStartHide = true;
			foreach (RecipeItem item in m_MovingItems) {
				if (!item.IsReadyToExit()) {
					canStartHide = false;
					break;
				}
			}
			
			if (canStartHide) {
				HideAllMovingItems();
			}
		}
	}
	
	// register an item which will be moved into position
	public virtual void RegisterItem(RecipeItem recipeItem)
	{
		if (!m_RegisteredItems.Contains(recipeItem)) {
			m_RegisteredItems.Add(recipeItem);
		}
	}
	
	// unregister item which will be moved into position
	public virtual void UnregisterItem(RecipeItem recipeItem)
	{
		if (m_RegisteredItems.Contains(recipeItem)) {
			m_RegisteredItems.Remove(recipeItem);
		}
	}
	
	// Called when the in game step changes, so all the moving item logics go here.
	public virtual void OnStepChange(bool goingToNextStep = true) {
		if (m_CurrentState == eStates.DISPLAYING) {
		}
		
		m_MovingItems.Clear();

		foreach (RecipeItem recipeItem in m_RegisteredItems) {
			recipeItem.OnStepChange();
			
			// clear any active object
			if (recipeItem.gameObject.activeInHierarchy) {
				// store any item which will be hidden
				if ((goingToNextStep && recipeItem.ShouldHideOnNextStep) || 
					(!goingToNextStep && recipeItem.ShouldHideOnPrevious)) 
				{
					m_MovingItems.Add(recipeItem);
					recipeItem.MarkedAsHiding = true;
				}
			}
		}
		
		// With nothing to hide, ItemsHidden is sent at once instead of waiting in CHECK_HIDDING.
		if (m_MovingItems.Count > 0)
			m_CurrentState = eStates.CHECK_HIDDING;
		else {
			m_CurrentState = eStates.IDLE;
			NotifyObservers(eEvents.ItemsHidden);
		}
	}
	
	// Display all display item
	public virtual void DisplayItems() {
		m_CurrentState = eStates.DISPLAYING;
		// Then move which ever required item we have in this step
		foreach (RecipeItem recipeItem in m_RegisteredItems) {
			// Items flagged to move to their anchor on start are left out here and never counted
			// in m_MovingItems.
			if (!recipeItem.m_MoveToAnchorOnStart) {
				m_MovingItems.Add(recipeItem);
				DisplayItem(recipeItem);
			}
		}
		
		if (m_MovingItems.Count == 0) {
			NotifyObservers(eEvents.ItemsDisplayed);
			m_CurrentState = eStates.IDLE;
		}
		else {
			NotifyObservers(eEvents.ItemDisplayStarted);
		}
	}

	public virtual void DisplaySingleItem(RecipeItem recipeItem) {
		// Acts only in IDLE; the item is not added to m_MovingItems, so its completion sends no
		// event.
		if (m_CurrentState == eStates.IDLE) {
			DisplayItem(recipeItem);
		}
	}
	
	public virtual void HideSingleItem(RecipeItem recipeItem) {
		if(m_CurrentState == eStates.IDLE) {
			HideItem(recipeItem);
		}
	}

	// when changing state
	public virtual void DestroyAllItems() {
		if (m_RegisteredItems != null)
			m_RegisteredItems.Clear();
		if (m_MovingItems != null)
			m_MovingItems.Clear();
	}

	protected virtual void HideAllMovingItems() {
		// Set first and run over a copy: an inactive item completes at once and leaves the list.
		m_CurrentState = eStates.HIDDING;
		foreach (RecipeItem movingItem in m_MovingItems.ToArray()) {
			HideItem(movingItem);
		}
	}

	protected virtual void DisplayItem(RecipeItem item) {
		// An inactive item is first placed off screen on its entry side. For example, with camera
		// x 0, right edge 576 and item offset 100, the buffer of 10 gives x = 576 + 110 = 686;
		// from the left it would be -686.
		if (!item.gameObject.activeInHierarchy) {
			item.gameObject.SetActive(true);
			Vector3 newPos = item.DisplayPosition;
			newPos.x = GetScreenEdge(item.DisplayFromLeftSide) + ((item.DisplayFromLeftSide ? -1 : 1) * (GetItemOffset(item.gameObject, item.DisplayFromLeftSide) + ITEM_HIDDEN_BUFFER));
			item.transform.position = newPos;
		}
	
		// A non-moving item is snapped to its display pose, so the tweens below start from the
		// final pose.
		if(!item.ShouldMove)
		{
			item.transform.position = item.DisplayPosition;
			item.transform.localScale = item.DisplayScale;
		}

		// move to right spot
		Hashtable hashTable = new Hashtable();
		hashTable.Add("position", item.DisplayPosition);
		hashTable.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashTable.Add("speed", m_ItemMovementVelocity);
		hashTable.Add("oncomplete", "OnDisplayItemCompleted");
		hashTable.Add("oncompletetarget", this.gameObject);
		// When the move ends, iTween calls OnDisplayItemCompleted by name on this object, with the
		// item as its argument.
		hashTable.Add("oncompleteparams", item);

		iTween.MoveTo(item.gameObject, hashTable);

		// Scale over the same time the movement takes.
		float timeOfMovementToDisplay = Vector3.Distance(item.transform.position, item.DisplayPosition) / m_ItemMovementVelocity;
		Hashtable scaleHashTable = new Hashtable();
		scaleHashTable.Add("scale", item.DisplayScale);
		scaleHashTable.Add("easetype", iTween.EaseType.easeInOutQuad);
		scaleHashTable.Add("time", timeOfMovementToDisplay);
		iTween.ScaleTo(item.gameObject, scaleHashTable);
		
		// The appear sound plays only if it is not already playing, so items displayed together
		// don't stack the clip.
		if (item.ItemState != RecipeItem.eItemState.DISPLAYED && null != m_ItemAppearSFX && !AudioManager.Instance.IsSFXPlaying(m_ItemAppearSFX)) {
			AudioManager.Instance.PlaySFX(m_ItemAppearSFX);
		}
		
		if (item.m_Shadow != null) {
			item.m_Shadow.transform.position = item.transform.position;
			item.m_Shadow.transform.localPosition = item.m_Shadow.m_ShadowOffSet;
			item.ActivateShadow();
			item.m_Shadow.IsMoving = true;
			item.m_Shadow.IsDragged = false;
		}
	}
	
	protected virtual void HideItem(RecipeItem item) {
		// An inactive item gets no tween and finishes hiding at once, still updating the moving
		// list and its shadow.
		if (!item.gameObject.activeInHierarchy) {
			OnHideItemCompleted(item);
			return;
		}

		// move to hide
		Vector3 hiddenPos = item.transform.position;
		// Items that don't move keep their position; the tween is still started with its
		// completion callback.
		if(item.ShouldMove)
		{
			// Items with no renderers go a fixed 200 past the edge without the 10-unit buffer: a
			// right edge of 576 gives 776.
			if(item.gameObject.GetComponentsInChildren<Renderer>().Length > 0)
				hiddenPos.x = GetScreenEdge(item.DisplayFromLeftSide) + ((item.DisplayFromLeftSide ? -1 : 1) * (GetItemOffset(item.gameObject, item.DisplayFromLeftSide) + ITEM_HIDDEN_BUFFER));

			else
				hiddenPos.x = GetScreenEdge(item.DisplayFromLeftSide) + ((item.DisplayFromLeftSide ? -1 : 1) * (ITEM_DEFAULT_OFFSET));
		}

		Hashtable hashTable = new Hashtable();
		hashTable.Add("position", hiddenPos);
		hashTable.Add("easetype", iTween.EaseType.easeInOutQuad);
		hashTable.Add("speed", m_ItemMovementVelocity);
		hashTable.Add("oncomplete", "OnHideItemCompleted");
		hashTable.Add("oncompletetarget", this.gameObject);
		hashTable.Add("oncompleteparams", item);
		iTween.MoveTo(item.gameObject, hashTable);
		
		if (item.ItemState != RecipeItem.eItemState.HIDDEN && null != m_ItemDisappearSFX && !AudioManager.Instance.IsSFXPlaying(m_ItemDisappearSFX)) {
			AudioManager.Instance.PlaySFX(m_ItemDisappearSFX);
		}

		if (item.m_Shadow != null) {
			item.m_Shadow.IsDragged = false;
			item.m_Shadow.IsMoving = true;
		}
	}
	
	protected virtual void OnDisplayItemCompleted(RecipeItem item) {
		if (item != null) {
			item.OnItemDisplayed();
			
			if (m_MovingItems.Contains(item)) {
				m_MovingItems.Remove(item);
			}
		}
		
		// Only a display batch ends here; single displays made in IDLE send nothing.
		if (m_CurrentState == eStates.DISPLAYING && m_MovingItems.Count == 0) {
			m_CurrentState = eStates.IDLE;
			NotifyObservers(eEvents.ItemsDisplayed);
		}
		if (item.m_Shadow != null) {
			item.m_Shadow.InitialPosition = item.transform.position;
			if (!item.m_MoveToAnchorOnStart)
				item.ActivateShadow();
		}
	}
	
	protected virtual void OnHideItemCompleted(RecipeItem hidingItem) {
		if (hidingItem != null) {
			hidingItem.OnItemHidden();
			
			if (m_MovingItems.Contains(hidingItem)) {
				m_MovingItems.Remove(hidingItem);
			}
		}
	
		if (m_CurrentState == eStates.HIDDING && m_MovingItems.Count == 0) {
			m_CurrentState = eStates.IDLE;

			NotifyObservers(eEvents.ItemsHidden);
		}
		hidingItem.DesactivateShadow();
	}

	protected float GetScreenEdge(bool isLeft) {
		Camera camera = CameraManager.Instance.MainCamera;
		// Half the orthographic view width is orthographicSize × aspect: a size of 384 and an
		// aspect of 1.5 put the edges 576 either side of the camera's x.
		return camera.transform.position.x + ((isLeft ? -1 : 1) * (camera.orthographicSize * camera.aspect));
	}
	
	/// <summary>
	/// Returns how far the item's renderers reach from its pivot toward the screen: max minus pivot
	/// x for the left side, otherwise pivot x minus min. For example, pivot 0 and bounds -40 to 60
	/// give 60 from the left, so a left item placed at -576 - 70 = -646 ends 10 units past the
	/// edge.
	/// </summary>
	protected float GetItemOffset(GameObject item, bool isToOrFromLeft = true) {
		Renderer[] itemRenderers = item.GetComponentsInChildren<Renderer>();
		// Starts inverted so the first measured bound replaces both; if nothing is measured, min
		// stays above max.
		float min = float.MaxValue;
		float max = float.MinValue;
		for (int i = 0; i < itemRenderers.Length; ++i) {
			// Particle renderers are skipped
			if (itemRenderers[i].GetComponent<ParticleSystem>() == null)
			{
				if (itemRenderers[i].bounds.min.x < min) {
					min = itemRenderers[i].bounds.min.x;
				}
				if (itemRenderers[i].bounds.max.x > max) {
					max = itemRenderers[i].bounds.max.x;
				}
			}
		}

		// With nothing measured, the item goes the fixed offset past the edge.
		if (min > max) {
			return ITEM_DEFAULT_OFFSET;
		}
		float offset = 0;
		if (isToOrFromLeft) {
			offset = (max - item.transform.position.x);
		}
		else {
			offset = (item.transform.position.x - min);
		}
		return offset;
	}
}
