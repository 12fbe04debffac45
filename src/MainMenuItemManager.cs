/*
 * Runs the main menu's scrolling dessert list. On start it resumes from pause and plays an intro
 * voice-over. A released button loads the matching recipe when that dessert is unlocked; otherwise
 * it flags the locked click and opens the store. Scroll callbacks add audio and telemetry: one
 * random swipe sound per touch, a snap sound on every snap, and an impression event when the
 * announcement item snaps.
 */
using UnityEngine;

public class MainMenuItemManager : ItemManager
{
    private const string INTRO_VO_PATH = "SpecialOrders/SSBS_Orders01";
    private const string LANDANO_ANNOUNCEMENT_KEY = "LandanoAnnouncement";
    public MainMenuView m_MainMenuView;
    public AudioClip[] m_RandomSwipeSFX;
    public AudioClip m_ScrollClip;
    public AudioClip m_ScrollEndClip;
    private bool m_TouchStarted;
    
    protected override void Start()
    {
        base.Start();
        
        PauseManager.Instance.Resume();
        AudioManager.Instance.PlayVOSFXWithCallback(INTRO_VO_PATH, null);
    }
    
    public override void OnNotify(ISubject subject, object args)
    {
  		base.OnNotify(subject, args);
  		
  		// The base class is notified first, then button input is ignored unless the view is
  		// missing or fully opened.
  		if (m_MainMenuView != null && m_MainMenuView.State != View.eStateId.OPENED)
  			return;
  		
  		// UIButton Event
  		if (subject is UIButton && args is ButtonComponent.ButtonState && (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.RELEASED) 
  		{
  			int buttonId = (subject as UIButton).m_UIButtonID;
  			// The button ID is cast straight to the dessert enum, so button IDs must match the
  			// enum values.
  			BakingEnums.eDessertTypes dessertType = (BakingEnums.eDessertTypes)buttonId;
            string key = GameEnums.EnumToAssetName(dessertType.ToString());
            if (LockableItem.IsItemUnlocked(key)) 
            {
                RecipeManager.Instance.LoadRecipe(GameEnums.EnumToAssetName(dessertType.ToString()));
            }
            else 
            {
                if (m_MainMenuView != null)
                    m_MainMenuView.SetLockedItemClicked(true);
                    
                GenericFunctions.Instance.OpenStore("Homescreen", key, false);
            }
  		}
	}
    
    protected override void OnItemSnap(ScrollDataItem dataItem) 
    {
        if (dataItem.m_ItemId == LANDANO_ANNOUNCEMENT_KEY) 
        {
            Telemetry.Announcements_All_Impressions();
        }
        AudioManager.Instance.PlaySFX(m_ScrollEndClip);
        base.OnItemSnap(dataItem);
    }
    
    protected override void OnScrollTouchBegin(ScrollTouchController scrollTouchController) 
    {
        // Arms a single swipe sound for this touch.
        m_TouchStarted = true;
        base.OnScrollTouchBegin(scrollTouchController);
    }

    protected override void OnScrollTouchMove(ScrollTouchController scrollTouchController) 
    {
        base.OnScrollTouchMove(scrollTouchController);
        if (m_RandomSwipeSFX != null && m_TouchStarted && m_RandomSwipeSFX.Length > 0)
        {
            // The integer Random.Range excludes its maximum, so the index stays within 0 to
            // Length-1.
            AudioManager.Instance.PlaySFX(m_RandomSwipeSFX[Random.Range(0, m_RandomSwipeSFX.Length)]);
            // Clearing the flag keeps later move events silent until the next touch begins.
            m_TouchStarted = false;
        }
    }
}
