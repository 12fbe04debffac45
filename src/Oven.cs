/*
 * Runs a hold-to-heat oven minigame. While the tool button is held, Update raises a temperature
 * ratio from 0 toward 1, and while it is released the ratio falls at twice that rate. Button
 * notifications set m_IsPressing and, on release, decide the outcome: releasing between the OK and
 * fail thresholds gives SUCCESS, while passing the fail threshold forces GOING_OVER and then OVER.
 * The ratio drives the dessert rise, the filter and smoke alpha, and the meter shader mask. End
 * reports a bool result to this oven's observers. Init must run before play, because Reset and the
 * speed methods read the dessert it stores.
 */
using UnityEngine;

public class Oven : ApplianceTool {
	
	public UnityEngine.AudioClip m_TimerLoopSFX;
	public UnityEngine.AudioClip m_SpeedUpSFX;
	public UnityEngine.AudioClip m_SpeedDownSFX;
	public UnityEngine.AudioClip m_FailSFX;
	
	// Enum for the oven state.
	public enum eState {
		/// <summary>
		/// NORMAL follows the button. SUCCESS lasts one Update before becoming FINISHED. GOING_OVER
		/// keeps heating without input. WAITING_FOR_RESET has no case in Update, so the oven idles
		/// until Reset.
		/// </summary>
		NORMAL = 0,
		SUCCESS,
		GOING_OVER,
		OVER,
		WAITING_FOR_RESET,
		FINISHED,
		CHANGE_STEP
	};
	
	public Collider m_DessertSpace;
	
	public UIButton m_Tool;
	
	public Transform m_MeterTop;
	public Transform m_MeterBottom;
	
	public MeshRenderer m_FrontRenderer;
	public MeshRenderer m_MiniCheckmark_On;
	
	public Transform m_DessertAnchor;
	
	public Animation m_BellowAnimation;
	
	public ParticleSystem m_ParticleSystem;
	
	public ParticleSystem m_BurstParticleSystem;
	
	public BudgeSprite m_Filter;

	public OvenSmoke m_OvenSmoke;
	
	protected const float TEMPERATURE_SPEED_PER_UPDATE = 0.25f;
	
	/// <summary>
	/// The OK window is [0.5, 0.74). At the base rate of 0.25 per second, a held button reaches 0.5
	/// after 2 seconds and 0.74 after 2.96 seconds.
	/// </summary>
	protected const float OK_STATE_START = 0.5f;
	protected const float FAIL_STATE_START = 0.74f;
	
	/// <summary>
	/// Alpha floors for the filter and the smoke at ratio 0; both climb linearly to 1 at ratio 1.
	/// </summary>
	protected const float MIN_FILTER_ALPHA = 0.3f;
	protected const float MIN_SMOKE_ALPHA = 0.15f;
	
	protected const string SUCCESS_VO_REACTION_PATH = "General/Reactions/SSCSS_React_Reaction02";
	
	protected const string CHECKMARK_SUFFIX = "Freezer";
	protected const string MINI_CHECKMARK_DING_SFX = "SSCSS_IG_SFX_Freezerding";
	
	protected const string BELLOW_ANIMATION_NAME = "play";
	
	protected RecipeItem m_Dessert;
	
	//Progress ratio for temperature score of 0.0 to 1.0
	protected float m_CurrentTemperatureRatio;
	
	protected eState m_State;
	
	/// <summary>
	/// Bellow animation time saved on release, so the next press resumes from the same pose instead
	/// of restarting.
	/// </summary>
	protected float m_BellowAnimationCurrentTime;
	
	protected bool m_IsPressing;
	
	/// <summary>
	/// Guards the CHANGE_STEP case so that End(true) runs once; UpdateFinishedState clears it just
	/// before entering that state.
	/// </summary>
	protected bool m_EndCalled;
	
	/// <summary>
	/// Records which speed sound is active, so SpeedUp and SpeedDown swap sounds only when the
	/// direction changes.
	/// </summary>
	protected bool m_SpeedUpSFXIsPlaying;
	
	protected bool m_FailSFXPlayed;
	
	protected bool m_IsCheckmarkDisappeared;
	
	protected bool m_IsReactionVOCompleted;
	
	protected bool m_MiniCheckmarkDingSFXPlayed;
	
	// Controls the vertical speed. This value can be overridden in Init.
	protected float m_TemperatureSpeedPerUpdate = TEMPERATURE_SPEED_PER_UPDATE;
	protected float m_OkStateStart = OK_STATE_START;
	protected float m_FailStateStart = FAIL_STATE_START;
	
	/// <summary>
	/// World-space height of the meter, computed in Start and used by UpdateMask to map the ratio
	/// onto a shader position.
	/// </summary>
	private float m_TopBottomDifference;
	
	#region MonoBehaviour

	/// <summary>
	/// Set by Init and cleared by Reset. Start reads it, so the button starts enabled only if Init
	/// already ran; otherwise it stays disabled until Reset enables it.
	/// </summary>
	private bool m_InitCalled = false;
	protected override void Start () {
		base.Start();
		
		m_TopBottomDifference = m_MeterTop.position.y - m_MeterBottom.position.y;

		// Top and bottom are both set to the bottom marker, so the meter starts drawn empty.
		m_FrontRenderer.material.SetFloat("_PositionTop", m_MeterBottom.position.y);
		m_FrontRenderer.material.SetFloat("_PositionBottom", m_MeterBottom.position.y);

		//if prefabs were all previously loaded into memory and are being dyna loaded again, the oven will be enabled meaning a tap can inadvertently get registered.
		if(m_InitCalled) {
			m_Tool.m_IsEnabled = true;
		} else {
			m_Tool.m_IsEnabled = false;
		}
	}
	
	protected override void OnDestroy () {
		base.OnDestroy();		
		m_Tool = null;
	}
	
	protected virtual void Update () {
		
		if (PauseManager.Instance.IsPaused)
			return;
		
		switch (m_State) {
		case eState.NORMAL:
			if (m_IsPressing) {
				SpeedUp();
				if (m_TimerLoopSFX != null &&
					!AudioManager.Instance.IsLoopingSFXPlaying(m_TimerLoopSFX.name))
					AudioManager.Instance.PlayLoopingSFX(m_TimerLoopSFX.name, m_TimerLoopSFX, 1f, false);
			} else {
				SpeedDown();
				if (m_TimerLoopSFX != null &&
					AudioManager.Instance.IsLoopingSFXPlaying(m_TimerLoopSFX.name))
					AudioManager.Instance.StopLoopingSFX(m_TimerLoopSFX.name, false);
			}
			
			UpdateMask();
			break;					
		case eState.GOING_OVER:
			SpeedUp();
			UpdateMask();
			break;
		// End(false) sets WAITING_FOR_RESET, so this case runs for a single frame.
		case eState.OVER:
			End(false);
			UpdateMask();
			break;
		// SUCCESS becomes FINISHED at once, so the sound stops, the reaction VO and the checkmark
		// below start only once.
		case eState.SUCCESS:
			m_State = eState.FINISHED;
			if (m_TimerLoopSFX != null &&
			    AudioManager.Instance.IsLoopingSFXPlaying(m_TimerLoopSFX.name))
				AudioManager.Instance.StopLoopingSFX(m_TimerLoopSFX.name, false);		
			if (m_SpeedUpSFX != null &&
			    AudioManager.Instance.IsSFXPlaying(m_SpeedUpSFX))
				AudioManager.Instance.StopSFX(m_SpeedUpSFX);
			
			// Stop the current VO so the reaction doesn't overlap with it
			VOController.Instance.StopVO();

			// play VO
			AudioManager.Instance.PlayVOSFXWithCallback(SUCCESS_VO_REACTION_PATH, OnVoReactionCompleted);
			
			// Display the Checkmark
			BakingCommonFunctions.Instance.ShowCheckmark(Vector3.zero, OnCheckmarkDisappeared, CHECKMARK_SUFFIX);
			break;
		case eState.FINISHED:
			UpdateFinishedState();
			break;
		case eState.CHANGE_STEP:		
	        if(!m_EndCalled) {
	            m_EndCalled = true;
	            End(true);
	        }
			break;
		}
	}
	#endregion
	
	#region IObserver implementation
	
	/// <summary>
	/// Callbacks from notifier, largely UI button sprite state changes.
	/// </summary>
	public override void OnNotify (ISubject subject, object args) {
		
		base.OnNotify(subject, args);
			
	    // Button events are ignored during the one frame the state stays SUCCESS.
	    if (m_State == eState.SUCCESS) {
	        return;
	    }
		
		if (subject is AnimationEventListener) {
			// The burst restarts from time 0 with emission on only when it has stopped playing.
			if(!m_BurstParticleSystem.isPlaying) {
				m_BurstParticleSystem.Play();
				m_BurstParticleSystem.time = 0f;
				m_BurstParticleSystem.enableEmission = true;
			}
		} else if (subject is UIButton && args is ButtonComponent.ButtonState) {
			if ((ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.PRESSED) {
				if (!m_BellowAnimation.IsPlaying(BELLOW_ANIMATION_NAME)) {
					// Resume from the time saved on the last release.
					m_BellowAnimation[BELLOW_ANIMATION_NAME].time = m_BellowAnimationCurrentTime;
					m_BellowAnimation.Play(BELLOW_ANIMATION_NAME);
				} else {
					// The animation is already playing: wrap its time into one loop length.
					m_BellowAnimation[BELLOW_ANIMATION_NAME].time = m_BellowAnimation[BELLOW_ANIMATION_NAME].time % m_BellowAnimation[BELLOW_ANIMATION_NAME].length;
				}
				m_IsPressing = true;
			} else if ((ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.RELEASED ||
			           (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.ROLLOUT ||
			           (ButtonComponent.ButtonState)args == ButtonComponent.ButtonState.TAPPED)  {
				if (m_BellowAnimation.isPlaying) {
					m_BellowAnimationCurrentTime = m_BellowAnimation[BELLOW_ANIMATION_NAME].time % m_BellowAnimation[BELLOW_ANIMATION_NAME].length;
					m_BellowAnimation.Stop();
				}
				m_IsPressing = false;
				
				// The release decides the outcome. During GOING_OVER it fails; inside
				// [m_OkStateStart, m_FailStateStart) it succeeds; below the window the state stays
				// NORMAL and the ratio falls. Example: a release at 0.6 gives SUCCESS, while a
				// release at 0.4 changes nothing.
				if (m_State == eState.GOING_OVER) {
					m_State = eState.OVER;
					m_Tool.m_IsEnabled = false;
				} else if (m_CurrentTemperatureRatio >= m_OkStateStart && m_CurrentTemperatureRatio < m_FailStateStart) {
					m_State = eState.SUCCESS;
					m_Tool.m_IsEnabled = false;
				}
			}
		}
	}
	#endregion
	#region

	/// <summary>
	/// Init
	/// </summary>
	public virtual void Init(RecipeItem dessert) {
		
		m_InitCalled = true;
		m_Tool.RegisterObserver(this);
		
		m_Dessert = dessert;
		m_IsPressing = false;
		
		// If the ok state is triggered then we will turn off this extra icon
		if (m_MiniCheckmark_On != null) {
			m_MiniCheckmark_On.enabled = false;
		}
		
		// Starts the burst system with emission off, so nothing is emitted until emission is
		// turned on.
		m_BurstParticleSystem.Play();
		m_BurstParticleSystem.enableEmission = false;
		
		SetFilterAlpha();
	}
	
	/// <summary>
	/// End  1.success true, false  2.success false.
	/// </summary>
	public virtual void End(bool success) {
		
		// Unregisters first, so no later button event changes the state once the result is sent.
		m_Tool.UnregisterObserver(this);
		
		// Notify to the casserole StepView
		NotifyObservers(success);
		
		// The fail sound plays once per attempt; Reset clears the flag.
		if (!m_FailSFXPlayed && !success) {
			if (null != m_FailSFX) {
				AudioManager.Instance.PlaySFX(m_FailSFX);
			}
			
			m_FailSFXPlayed = true;
		}
		
		if (null != m_SpeedUpSFX) {
			AudioManager.Instance.StopSFX(m_SpeedUpSFX);
		}
		
		// Only a failure parks the oven in WAITING_FOR_RESET. After a success the state stays
		// CHANGE_STEP, where the m_EndCalled guard blocks repeat calls.
		if (!success) {
			m_State = eState.WAITING_FOR_RESET;
		}
	}
	
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public override void Reset () {
		
		base.Reset ();
		
		// Re-enables the button and returns every flag and the ratio to its starting value for a
		// new attempt.
		m_Tool.m_IsEnabled = true;
		
		m_InitCalled = false;
	
		m_EndCalled = false;
		
		m_State = eState.NORMAL;
		
		m_CurrentTemperatureRatio = 0.0f;
		
		m_SpeedUpSFXIsPlaying = false;
		
		m_FailSFXPlayed = false;
		
		m_IsCheckmarkDisappeared = false;
		
		// Hide this icon on reset
		if (m_MiniCheckmark_On != null) {
			m_MiniCheckmark_On.enabled = false;
		}
		
		m_IsReactionVOCompleted = false;
		
		m_MiniCheckmarkDingSFXPlayed = false;
		
		// Alpha to min
		SetFilterAlpha();
		
		// Init oven door rotation
		m_BellowAnimation[BELLOW_ANIMATION_NAME].time = 0f;
		m_BellowAnimation.Stop();
		m_BellowAnimationCurrentTime = 0f;
		
		m_BurstParticleSystem.enableEmission = false;
		
		// m_Dessert comes from Init, so Init must have run before Reset.
		MoldInOven aMoldInOven = m_Dessert.GetComponent<MoldInOven>();
		if (aMoldInOven != null) {
			aMoldInOven.Reset();
		}
	}
	
	/// <summary>
	/// When the oven door is open We increase the meter.
	/// </summary>
	protected virtual void SpeedUp() {
		// Rises at m_TemperatureSpeedPerUpdate per second, clamped to 1. At 0.25 and 60 fps, each
		// frame adds about 0.0042.
		m_CurrentTemperatureRatio += m_TemperatureSpeedPerUpdate * Time.deltaTime;
		
		if (m_CurrentTemperatureRatio > 1.0f) {
			m_CurrentTemperatureRatio = 1.0f;
		}
		
		// Change dessert rise
		MoldInOven aMoldInOven = m_Dessert.GetComponent<MoldInOven>();
		if (aMoldInOven != null) {
			aMoldInOven.UpdateRise(m_CurrentTemperatureRatio);
		}
		
		SetFilterAlpha();
		SetSmokeAlpha();
		
		// Thresholds are checked from the highest down. Reaching 1 ends the attempt and disables
		// the button. The fail threshold switches to GOING_OVER, which Update keeps heating
		// without input. The OK window shows the mini checkmark and plays the ding once per
		// attempt.
		if (m_CurrentTemperatureRatio >= 1.0f) {
			m_BellowAnimation.Stop();
			m_State = eState.OVER;
			m_IsPressing = false;
			m_Tool.m_IsEnabled = false;
		}
		else if (m_CurrentTemperatureRatio >= m_FailStateStart) {
			if (m_MiniCheckmark_On != null) {
				m_MiniCheckmark_On.enabled = false;
			}

			m_State = eState.GOING_OVER;
		}
		else if (m_CurrentTemperatureRatio >= m_OkStateStart && m_CurrentTemperatureRatio < m_FailStateStart) {
			if (m_MiniCheckmark_On != null) {
				m_MiniCheckmark_On.enabled = true;
			}

			if(!m_MiniCheckmarkDingSFXPlayed) {
				m_MiniCheckmarkDingSFXPlayed = true;
				AudioManager.Instance.PlaySFX(MINI_CHECKMARK_DING_SFX, false, 0f);
			}
		}
		
		if (!m_SpeedUpSFXIsPlaying) {
			if (null != m_SpeedDownSFX) {
				AudioManager.Instance.StopSFX(m_SpeedDownSFX);
			}
			
			if (null != m_SpeedUpSFX) {
				AudioManager.Instance.PlaySFX(m_SpeedUpSFX);
			}
			
			m_SpeedUpSFXIsPlaying = true;
		}
	}
	
	/// <summary>
	/// When the oven door is closed we decrease the meter.
	/// </summary>
	protected virtual void SpeedDown() {
		// Falls twice as fast as it rises: 0.5 per second at the base rate, so 0.6 drains to 0 in
		// 1.2 seconds.
		m_CurrentTemperatureRatio -= m_TemperatureSpeedPerUpdate * 2f * Time.deltaTime;
		if (m_CurrentTemperatureRatio < 0.0f) {
			m_CurrentTemperatureRatio = 0.0f;
		}
		
		MoldInOven aMoldInOven = m_Dessert.GetComponent<MoldInOven>();
		if (aMoldInOven != null) {
			aMoldInOven.UpdateRise(m_CurrentTemperatureRatio);
		}
		
		SetFilterAlpha();
		SetSmokeAlpha();
		
		if (m_SpeedUpSFXIsPlaying) {
			if (null != m_SpeedUpSFX) {
				AudioManager.Instance.StopSFX(m_SpeedUpSFX);
			}
			
			if (null != m_SpeedDownSFX) {
				AudioManager.Instance.PlaySFX(m_SpeedDownSFX);
			}
			
			m_SpeedUpSFXIsPlaying = false;
		}
		
		// Stops the speed-down sound once the meter is empty.
		if (m_CurrentTemperatureRatio <= 0.0f && AudioManager.Instance.IsSFXPlaying(m_SpeedDownSFX)) {
			AudioManager.Instance.StopSFX(m_SpeedDownSFX);
		}
	}
	
	/// <summary>
	/// Sets the filter alpha .
	/// </summary>
	protected virtual void SetFilterAlpha() {
		// Linear from 0.3 at ratio 0 to 1 at ratio 1; ratio 0.5 gives 0.3 + 0.7 × 0.5 = 0.65. Only
		// the alpha channel changes.
		float aAlpha = MIN_FILTER_ALPHA + (1f-MIN_FILTER_ALPHA)*m_CurrentTemperatureRatio;
		
		if (m_Filter != null) {
			Color aColor = m_Filter.renderer.material.color;
			m_Filter.renderer.material.color = new Color(aColor.r, aColor.g, aColor.b, aAlpha);
		}
	}
	
	/// <summary>
	/// Sets the smoke alpha.
	/// </summary>
	protected virtual void SetSmokeAlpha() {
		// Same mapping with a 0.15 floor; ratio 0.5 gives 0.15 + 0.85 × 0.5 = 0.575.
		float alpha = MIN_SMOKE_ALPHA + (1f-MIN_SMOKE_ALPHA)*m_CurrentTemperatureRatio;
		
		if (m_OvenSmoke != null) {
			m_OvenSmoke.SetAlpha(alpha);
		}
	}
	
	/// <summary>
	/// Updates the top mask that will change the ok and fail state.
	/// </summary>
	protected virtual void UpdateMask() {
		
		// Maps the ratio onto world height between the markers: with the bottom at 100, the top at
		// 300 and ratio 0.5, the result is 200.
		float offsetTop = m_MeterBottom.position.y + m_CurrentTemperatureRatio * m_TopBottomDifference;
		
		m_FrontRenderer.material.SetFloat("_PositionTop", offsetTop);
	}
	
	/// <summary>
	/// Wait for notification that the checkmark has disappeared
	/// </summary>
	protected virtual void UpdateFinishedState() {
		// Leaves FINISHED only after the checkmark has gone and, when VO is enabled, after the
		// reaction VO has also ended; with VO off, only the checkmark is awaited.
		if (m_IsCheckmarkDisappeared) {
			if (AudioManager.Instance.IsVOEnabled && !m_IsReactionVOCompleted) {
				return;
			}
			
			m_State = eState.CHANGE_STEP;
			m_EndCalled = false;
		}
	}
	
	protected virtual void OnCheckmarkDisappeared() {
		m_IsCheckmarkDisappeared = true;
	}
	
	protected virtual void OnVoReactionCompleted() {
		m_IsReactionVOCompleted = true;
	}
	#endregion
	/// <summary>
	/// Looks up the Bottom and Top markers under Meter/MeterVisual by name and recomputes the meter
	/// height from them.
	/// </summary>
	private void GetTopAndBottom() {
		Transform aParentMeter = transform.Find("Meter");
		Transform aMeterVisual = aParentMeter.Find("MeterVisual");
		
		m_MeterBottom = aMeterVisual.Find("Bottom");
		m_MeterTop = aMeterVisual.Find("Top");
		
		m_TopBottomDifference = m_MeterTop.position.y - m_MeterBottom.position.y;
	}
}
