/*
 * Runs the celebration shown after a dessert is made. When the view opens, it waits a frame and
 * photographs the dessert into RecipeManager.DessertPhoto. Only after that does it finish opening,
 * set up any special order and start the confetti. A countdown in Update first ends the regular
 * confetti. If a special-order card exists, it is then animated in and its voice lines play, and a
 * second countdown stops the confetti. The step finishes only once the ConfettiMaker reports its
 * end and the VO flag is set, in whichever order these happen.
 */
using System.Collections;
using UnityEngine;
using TelraTia.Extensions;

/// <summary>
/// Payoff step.
/// </summary>
public class PayoffStepView : RecipeStepView<PayoffRecipeStep> 
{
	#region Constants

	/// <summary>
	/// Seconds of confetti before OnRegularConfettiEnded runs.
	/// </summary>
	protected const float CONFETTI_DURATION = 4.0f;
	protected const int DESSERT_PHOTO_SIZE = 512;
	protected const float SPECIAL_ORDER_ANIMATION_DURATION = 1.0f;
	protected const float SPECIAL_ORDER_DELAY = 3.0f;
	/// <summary>
	/// Voice line played when the shown special order is not yet complete.
	/// </summary>
	protected const string SPECIAL_ORDER_FAIL_CUSTOM_VO = "FriendsOrders/SSCSS_Ordercomplete_generic_fail";

	/// <summary>
	/// Tag used to find the dessert component in the step, which is placed at m_DessertAnchor.
	/// </summary>
	protected const string PAYOFF_SCENE_ITEM = "SceneItem";

	/// <summary>
	/// Friend-specific completion lines, picked in OnSpecialOrderDisplayed from the order's Friend
	/// name.
	/// </summary>
	private const string RASP_VO = "FriendsOrders/SSCSS_OrderCompleted_Rasberry";
	private const string ORANGE_VO = "FriendsOrders/SSCSS_OrderCompleted_Orange";
	private const string CHERRY_VO = "FriendsOrders/SSCSS_OrderCompleted_Cherry";
	private const string BLUE_VO = "FriendsOrders/SSCSS_OrderCompleted_Blueberry";
	private const string LEMON_VO = "FriendsOrders/SSCSS_OrderCompleted_Lemon";
	private const string PLUM_VO = "FriendsOrders/SSCSS_OrderCompleted_Plum";
	private const string HUCK_VO = "FriendsOrders/SSCSS_OrderCompleted_Huckleberry";
	private const string GOTSTAR_VO = "FriendsOrders/SSCSS_Ordercomplete_generic";
	#endregion

	#region Editor

	public Transform m_DessertAnchor;
	public ConfettiMaker m_ConfettiMaker;
	public Camera m_DessertPhotoCamera;

	public Transform m_SpecialOrderAnchor;
	
	public AudioClip m_SpecialOrderClip;
	#endregion

	#region Members

	/// <summary>
	/// REGULAR_CONFETTI is the default and first phase. ORDER follows once the special-order card
	/// has arrived, and its countdown stops the confetti.
	/// </summary>
	protected enum eState
	{
		REGULAR_CONFETTI,
		ORDER
	}

	/// <summary>
	/// Counts down in Update only while positive; reaching zero triggers the current phase's action
	/// once.
	/// </summary>
	protected float m_Timer;
	protected SpecialOrderItem m_SpecialOrderItem;
	protected bool m_IsSpecialOrderDisplayed;

	protected eState m_State;
	protected SpecialOrder m_SpecialOrder;
	protected InterpolationAnimation m_CurrentAnimation;
    /// <summary>
    /// Both this and m_VOEnded must be true before CheckOnStepFinish ends the step.
    /// </summary>
    protected bool m_ConfettiEnded;
    protected bool m_VOEnded;

	protected RecipeItem m_SceneItem;
	#endregion

    #region Overrides
    /// <summary>
    /// While paused the timer does not advance, so the confetti and special-order delays stretch by
    /// the pause length.
    /// </summary>
    protected override void Update()
	{
		base.Update ();

		if (PauseManager.Instance.IsPaused)
		{
			return;
		}

		if (m_Timer > 0.0f)
		{
			m_Timer -= Time.deltaTime;
			if ( m_Timer <= 0.0f )
			{
				if (m_State == eState.REGULAR_CONFETTI)
				{
					OnRegularConfettiEnded();
				}
				else if (m_State == eState.ORDER)
				{
					m_ConfettiMaker.End();
				}
			}
		}
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();

        m_SceneItem = null;
    }

    /// <summary>
    /// Any notification from a ConfettiMaker counts as the confetti having finished.
    /// </summary>
    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

		if (subject is ConfettiMaker)
		{
			OnConfettiEnded();
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Looks up the dessert item by the tagged component ID and registers it at the dessert
	/// anchor's position and scale.
	/// </summary>
	protected override void OnStepViewLoaded(System.Collections.Generic.Dictionary<string, object> parameters)
    {
        base.OnStepViewLoaded(parameters);
        m_SceneItem = RecipeManager.Instance.GetRecipeItem(m_RecipeStep.RetrieveComponentIDByTag(PAYOFF_SCENE_ITEM));
		RegisterRecipeItem(m_SceneItem, m_DessertAnchor.position, m_DessertAnchor.localScale, true, true);
	}
	
	protected override void OnPreviousStep()
	{
		base.OnPreviousStep ();

		// Clearing the stored order also means SetupSpecialOrder will search for the first
		// incomplete order again next time.
		if (m_RecipeStep != null && m_RecipeStep.CompletedSpecialOrder != null)
		{
			// We want to be able to re-complete the special order so let's reset the step state
			if (m_RecipeStep.CompletedSpecialOrder != null)
			{
				m_RecipeStep.CompletedSpecialOrder.IsCompleted = false;
			}
			m_RecipeStep.CompletedSpecialOrder = null;
		}
	}
	
	/// <summary>
	/// If an order card is waiting and not yet shown, it is brought in and the confetti keeps
	/// going. Otherwise no VO is expected, so that flag is set and the confetti is told to end.
	/// </summary>
	protected void OnRegularConfettiEnded()
	{
		if (!m_IsSpecialOrderDisplayed && m_SpecialOrderItem != null)
		{
			DisplaySpecialOrder();
		}
		else
		{
			m_VOEnded = true;

			m_ConfettiMaker.End();
		}
	}

	/// <summary>
	/// Defers the base opening until the photo is taken; OnPhotoTaken calls it.
	/// </summary>
	protected override void OnViewOpened()
    {
		this.StartStoppableCoroutine(TakeDessertPicture(), true);
	}

	/// <summary>
	/// Any running card animation is destroyed first. The base closing runs only if the view is not
	/// already closed.
	/// </summary>
	protected override void StartClosingSequence()
	{
		if (m_CurrentAnimation != null)
		{
			DestroyImmediate(m_CurrentAnimation);
			m_CurrentAnimation = null;
		}

		if (State == eStateId.CLOSED)
		{
			return;
		}

		// Completes closing sequence
		base.StartClosingSequence ();

	}

	/// <summary>
	/// Reuses an order already stored on the step, or else takes the first incomplete one. The
	/// order's card is built hidden at scale zero, below the bottom edge of the screen. The dessert
	/// photo is saved as "&lt;OrderName&gt;.PNG" in a SpecialOrders folder, so DessertPhoto must
	/// already be taken. When every request is done, the order is marked complete and published
	/// through RecipeManager, where the final step's recipe data reads NewlyCompletedSpecialOrder.
	/// </summary>
	protected virtual void SetupSpecialOrder()
	{
		m_SpecialOrder = m_RecipeStep.CompletedSpecialOrder != null ? m_RecipeStep.CompletedSpecialOrder : SpecialOrderManager.Instance.FindFirstIncompleteSpecialOrder();
		if (m_SpecialOrder != null)
		{
			m_SpecialOrder.UpdateRequestAccomplishment();
			m_RecipeStep.CompletedSpecialOrder = m_SpecialOrder;

			// Creates the special order item
			m_SpecialOrderItem = RecipeAssetsLoader.LoadAssetItem<SpecialOrderItem>("SpecialOrderItem", string.Empty);
			m_SpecialOrderItem.UpdateItem(m_SpecialOrder, true); 
			m_SpecialOrderItem.DisplayDecorations(false);
			m_SpecialOrderItem.UpdateItem(false);

			m_SpecialOrderItem.transform.parent = m_SpecialOrderAnchor.transform;
			m_SpecialOrderItem.transform.localScale = Vector3.zero;

			float topPosition = GetTopPosition(m_SpecialOrderItem.gameObject);
			Vector3 itemPosition = m_SpecialOrderItem.transform.position;
			// Places the item so its highest renderer point sits at -orthographicSize, the bottom
			// of the screen, by offsetting the pivot by the top's height above it.
			itemPosition.y = -CameraManager.Instance.MainCamera.orthographicSize - (topPosition - m_SpecialOrderItem.transform.position.y);
			itemPosition.z = m_SpecialOrderAnchor.position.z;
			m_SpecialOrderItem.transform.position = itemPosition;

			// Save Special Order Photo
			string path = System.IO.Path.Combine(Application.persistentDataPath, "SpecialOrders");
			ImageManager.SaveTextureToDisk(path, m_SpecialOrder.OrderName + ".PNG", RecipeManager.Instance.DessertPhoto); 

            if (m_SpecialOrder.IsAllRequestsAccomplished)
            {
                RecipeManager.Instance.IsNewSpecialOrderUnlocked = m_SpecialOrder.CanUnlockSpecialOrders;
                RecipeManager.Instance.NewlyCompletedSpecialOrder = m_SpecialOrder;
                m_SpecialOrder.IsCompleted = true;
            }
        }
	}

    /// <summary>
    /// The countdown starts in the REGULAR_CONFETTI phase, since m_State is not changed here.
    /// </summary>
    protected virtual void StartConfetti()
	{
        m_ConfettiMaker.Begin();
		AudioManager.Instance.PlayPayoffSFX(false);

        m_Timer = CONFETTI_DURATION;

        // Hide possible pause panel
        PausePanelController.Instance.HideImmediately();
    }

	/// <summary>
	/// Waits for the end of the frame so the dessert is drawn before a 512 × 512 render is taken.
	/// </summary>
	protected virtual IEnumerator TakeDessertPicture()
	{
        yield return new WaitForEndOfFrame();

        RecipeManager.Instance.DessertPhoto = ImageManager.RenderToTexture(m_DessertPhotoCamera, DESSERT_PHOTO_SIZE, DESSERT_PHOTO_SIZE, TextureFormat.ARGB32, RenderTextureFormat.Default, null, true, true);

        OnPhotoTaken();
	}

	#endregion

	#region Interactions

	protected virtual void OnConfettiEnded()
	{
        m_ConfettiEnded = true;
        CheckOnStepFinish();
    }

	/// <summary>
	/// The flag is set first so a later regular-confetti timeout cannot start the card animation
	/// twice. The card moves in world space to the anchor's position and rotation and grows to full
	/// scale over one second.
	/// </summary>
	protected virtual void DisplaySpecialOrder()
	{
		m_IsSpecialOrderDisplayed = true;
		m_CurrentAnimation = InterpolationAnimation.InterpolateObject(m_SpecialOrderItem.gameObject, m_SpecialOrderAnchor.position, m_SpecialOrderAnchor.eulerAngles, Vector3.one, SPECIAL_ORDER_ANIMATION_DURATION, InterpolationAnimation.EaseInOutType.Quad, OnSpecialOrderDisplayed);
		m_CurrentAnimation._IsLocal = false;
		m_CurrentAnimation.StartAnimation();
	}

	/// <summary>
	/// Starts the three-second ORDER countdown after which Update stops the confetti. A completed
	/// order gets its star, an optional friend line and the generic line; otherwise the fail line
	/// plays. SpecialOrderVOEnded is called right after queueing, without waiting for playback.
	/// </summary>
	protected virtual void OnSpecialOrderDisplayed(GameObject animatedObj)
	{
		m_Timer = SPECIAL_ORDER_DELAY;
		m_State = eState.ORDER;

		AudioManager.Instance.PlaySFX(m_SpecialOrderClip);

        if (m_RecipeStep.CompletedSpecialOrder.IsCompleted)
        {
            if(m_SpecialOrderItem != null)
                m_SpecialOrderItem.ShowCompletionStar();

            string friendVo = string.Empty;

            // Names are matched exactly as written, including letter case; an unmatched friend
            // gets only the generic line.
            switch (m_RecipeStep.CompletedSpecialOrder.Friend)
            {
                case "Raspberry":
                    friendVo = RASP_VO;
                    break;
                case "Orange":
                    friendVo = ORANGE_VO;
                    break;
                case "Cherry":
                    friendVo = CHERRY_VO;
                    break;
                case "blueberry":
                    friendVo = BLUE_VO;
                    break;
                case "Lemon":
                    friendVo = LEMON_VO;
                    break;
                case "Plum":
                    friendVo = PLUM_VO;
                    break;
                case "Huck":
                    friendVo = HUCK_VO;
                    break;
            }

            if (!string.IsNullOrEmpty(friendVo))
            {
                VOController.Instance.PlayVO(new VOController.sVOInfo(friendVo, string.Empty, false, true));
            }
            
            VOController.Instance.PlayVO(new VOController.sVOInfo(GOTSTAR_VO, string.Empty, true, false));

        }
        else 
        {
            VOController.Instance.PlayVO(new VOController.sVOInfo(SPECIAL_ORDER_FAIL_CUSTOM_VO, string.Empty, false, true));
        }

        SpecialOrderVOEnded();
    }

	/// <summary>
	/// Returns the highest world-space top among the object's renderers, or float.MinValue when it
	/// has none.
	/// </summary>
	protected float GetTopPosition(GameObject obj)
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();

		float topPosition = float.MinValue;

		foreach (Renderer rend in renderers)
		{
			if (rend.bounds.max.y > topPosition)
			{
				topPosition = rend.bounds.max.y;
			}
		}

		return topPosition;
    }

    protected void SpecialOrderVOEnded()
    {
        m_VOEnded = true;
        CheckOnStepFinish();
    }

    /// <summary>
    /// Called from both the confetti and VO paths, so the step finishes when the second of the two
    /// arrives.
    /// </summary>
    protected void CheckOnStepFinish()
    {
        if (m_VOEnded && m_ConfettiEnded)
            OnStepFinish();
    }

    #endregion

    #region Events

    /// <summary>
    /// This order is required: the base view finishes opening, then the special order is set up
    /// (which saves the new photo), then the confetti and its countdown begin.
    /// </summary>
    private void OnPhotoTaken()
    {
        base.OnViewOpened();
        SetupSpecialOrder();
        StartConfetti();
    }

    #endregion
}
