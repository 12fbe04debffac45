using UnityEngine;

/// <summary>
/// Base class for the mixing tool (i.e. a whisk or a spoon). Passes all events to listeners when triggered by gestures.
/// Handles mixing into the bowl and removing the tool.
/// </summary>
public class MixingTool : ApplianceTool {
  /// <summary>
  /// Upper bound of the tilt in degrees; the tool leans up to 20 degrees as it nears the edge of
  /// the mixing area, with the sign following the side.
  /// </summary>
  public const float MAX_TILTING_ANGLE = -20f;
  /// <summary>
  /// Subtracted from the mixing radius, so the tool stays this far inside the volume's size.
  /// </summary>
  private const float MAX_MIXING_MOVEMENT_THRESHOLD = 60f;
  /// <summary>
  /// Floor for the volume size before the threshold is subtracted, so a low volume still leaves at
  /// least 40 units of movement (100 - 60).
  /// </summary>
  private const float MIN_MIXING_MOVEMENT_THRESHOLD = 100f;
  public float m_OffSetFromBorder;
  public float m_AssetFadeDistance = 0f;
  public Vector3 m_MixingOffset = Vector3.zero;
  public bool m_UseFading = true;
  public HintAnimationOld m_HintAnimation;
  public TouchableObject m_TouchableObject;
  public BudgeSprite m_ToolSprite;
  public Transform m_FadingStartAnchor;
  protected Shader m_MixtureShaderClipping = null;
  protected ScalableMixture m_Mixture = null;
  protected Volume m_MixtureVolume = null;

  /// <summary>
  /// Total angle of this whisk/spoon since the beginning of the mixing.
  /// </summary>
  protected float m_TotalAngle = 0;

  /// <summary>
  /// Total angle needed for the ingredients to be completely mixed.
  /// </summary>
  protected float m_DegreesAmountCompletion = 0;

  /// <summary>
  /// Transform of the asset that will be used as an anchor by the shader to compute the fading.
  /// </summary>
  protected Transform m_AssetFadeAnchor = null;

  /// <summary>
  /// Angle of the mixing tool towards the highest mixture volume.
  /// </summary>
  protected float m_LastAngle = 0f;

  /// <summary>
  /// The allowed movement distance for this tool as it moves through its mixing bowl.
  /// </summary>
  protected float m_MaxMixingDistance;

  protected bool m_MixOnMovement = true;
  protected bool m_Tilt = true;

  protected bool m_IsInsideBowl;

  /// <summary>
  /// The mixed ratio of this mixing tool.
  /// </summary>
  public float MixedRatio {
    // With m_DegreesAmountCompletion at zero this divides by zero; a positive total gives
    // +Infinity, which Clamp01 turns into 1. Example: 900 of 1800 degrees gives 0.5.
    get { return Mathf.Clamp01(m_TotalAngle / m_DegreesAmountCompletion); }
  }

  /// <summary>
  /// The amount of angles to mix.
  /// </summary>
  public float DegreesAmountCompletion {
    get { return m_DegreesAmountCompletion; }
    set { m_DegreesAmountCompletion = value; }
  }

  /// <summary>
  /// The mixture reference.
  /// </summary>
  public ScalableMixture ScalableMixture { get { return m_Mixture; } set { m_Mixture = value; } }

  /// <summary>
  /// Sets the volume.
  /// </summary>
  /// <value>The volume.</value>
  public Volume MixtureVolume { set {
      m_MixtureVolume = value;
      // Reads m_Mixture, so ScalableMixture must be set before this property is assigned with a
      // non-null volume.
      if (m_MixtureVolume != null) {
        m_MaxMixingDistance = Mathf.Max(m_Mixture.GetHighestVolumeSize(), MIN_MIXING_MOVEMENT_THRESHOLD) - MAX_MIXING_MOVEMENT_THRESHOLD;
      }
    }
  }

  /// <summary>
  /// Sets the mixture asset fade anchor.
  /// </summary>
  /// <value>The asset fade anchor.</value>
  public Transform AssetFadeAnchor { set { m_AssetFadeAnchor = value; } }

  /// <summary>
  /// Is the mixing tool inside the bowl.
  /// </summary>
  public bool IsInsideBowl { 
    get { return m_IsInsideBowl; }
    set { m_IsInsideBowl = value; }
  }

  protected virtual void Awake() {
    m_TouchableObject.IsActive = false;
    // The clipping shader is looked up by name; if it cannot be found, ApplyShader does nothing.
    m_MixtureShaderClipping = Shader.Find("TelraTia/Generic Clip Height Fade");
    // The default of 1800 degrees is five full turns of the tool.
    m_DegreesAmountCompletion = ConfigurationManager.Instance.GetFloatValue("MixingCompletionAngle", 1800);
  }

  protected virtual void LateUpdate() {
    if(PauseManager.Instance.IsPaused) {
      return;
    }

    // The anchor is only assigned once the tool is over the mixture, so no fading is applied
    // before that.
    if (m_AssetFadeAnchor != null) {
      ApplyShader();
    }
  }

  protected override void OnDestroy() {
    base.OnDestroy();
    m_TouchableObject = null;
    m_AssetFadeAnchor = null;
    m_MixtureShaderClipping = null;
    m_Mixture = null;
    m_MixtureVolume = null;
    m_HintAnimation = null;
  }

  public override void OnNotify(ISubject subject, System.Object args) {
    base.OnNotify(subject, args);

    if(subject is TouchableObject && args is TouchableComponent.TouchableComponentState) {
      switch((TouchableComponent.TouchableComponentState)args) {
        case TouchableComponent.TouchableComponentState.TouchBegan:
          OnToolTouchBegan();
          break;
        case TouchableComponent.TouchableComponentState.TouchMoved:
          OnToolTouchMoved();
          break;
        case TouchableComponent.TouchableComponentState.TouchEnded:
          OnToolTouchEnded();
          break;
      }
    } 
  }

  public virtual Vector3 ToolBottomPosition() {
    return new Vector3(m_ToolSprite.renderer.bounds.center.x,  
                       m_ToolSprite.renderer.bounds.min.y, 
                       m_ToolSprite.renderer.bounds.center.z);
  }

  public override void EnableAppliance(bool enabled) {
    base.EnableAppliance(enabled);
    m_TouchableObject.IsActive = enabled;
    if (enabled && m_HintAnimation != null) {
      m_HintAnimation.StartAnimation();
    }
  }

  public override void OnStepChange() {
    // Touches are cancelled before the exit event, so no touch callback runs while the controller
    // removes the tool.
    TouchManager.Instance.CancelAllTouches();
    NotifyObservers(MixingToolController.eMixingEvent.MixingExit);
  }

  public override bool IsReadyToExit() {
    return !IsInsideBowl;
  }

  protected virtual void OnToolTouchBegan() {
    if (m_HintAnimation != null) {
      m_HintAnimation.StopAnimation();
    }

    // The starting angle is sampled on touch so the first move adds only the turn made since the
    // touch began.
    m_LastAngle = GetAngle(m_TouchableObject.transform.position);
    NotifyObservers(MixingToolController.eMixingEvent.MixingBegan);
  }

  /// <summary>
  /// When a touch move is detected, mixes the volume by the right amount.
  /// </summary>
  protected virtual void OnToolTouchMoved() {
    float angle = GetAngle(m_TouchableObject.transform.position);
    // DeltaAngle keeps the step within -180..180, so crossing the atan2 seam (179 to -179) counts
    // as 2 degrees and not 358.
    float deltaAngle = Mathf.DeltaAngle(m_LastAngle, angle);

    // Get the position of the whisk/spoon towards the direction given by the actual angle.
    float radians = Mathf.Deg2Rad *  angle;
    Vector3 directionVector = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians), 0f);

    // The highest volume can change while mixing, so the centre and radius are refreshed on every
    // move. This also recomputes m_MaxMixingDistance from the volume size.
    MixtureVolume = m_Mixture.GetHighestContentVolumeBetweenLiquidAndMixedPowder();

    // Set the new position for the center of the circular movement of the tool.
    Vector3 toolCenter = new Vector3(m_MixtureVolume.m_Volume.position.x, 
                                     m_MixtureVolume.m_Volume.position.y, 
                                     this.transform.position.z);

    // If the tool is moving too far from the "center" of the bowl (taking into account the volume height), put it back on the
    // max distance boundary.
    float distance = Vector3.Distance(toolCenter, m_TouchableObject.transform.position);

    if (distance > (m_MaxMixingDistance - m_OffSetFromBorder)) {
      // Clamps the tool back onto the circle at the current angle, keeping the angle unchanged
      // while limiting the distance.
      m_TouchableObject.transform.position = toolCenter + directionVector * (m_MaxMixingDistance - m_OffSetFromBorder);
    }

    // Store the angle and proceed to the affecting the mixing.
    m_LastAngle = angle;

    if(m_MixOnMovement) {
      // deltaAngle is signed here; OnMixing counts its absolute value, so either stirring
      // direction advances completion.
      OnMixing(deltaAngle, m_TouchableObject.DeltaTime);
    }

    NotifyObservers(MixingToolController.eMixingEvent.Mixing);
  }

  /// <summary>
  /// Restart the hint animation if mixing is insufficient.
  /// </summary>
  protected virtual void OnToolTouchEnded() {
    if (MixedRatio < 1) {
      if (m_HintAnimation != null) {
        m_HintAnimation.StartAnimation();
      }
    } else {
      // Once fully mixed, the tool stops accepting touches, so the ratio can no longer change.
      m_TouchableObject.IsActive = false;
    }
    
    NotifyObservers(MixingToolController.eMixingEvent.MixingEnd);
  }

  /// <summary>
  /// Absolute angle (in degress) between the rotation pivot and the whisk/spoon.
  /// </summary>
  /// <returns>The angle.</returns>
  protected virtual float GetAngle(Vector3 toolPosition) {
    Vector3 direction = GetDirection(toolPosition);
    return Mathf.Rad2Deg * (Mathf.Atan2(direction.y, direction.x));
  }

  /// <summary>
  /// Gets the difference between the pivot and the vector position.
  /// </summary>
  /// <returns>The direction.</returns>
  /// <param name="toolPosition">The actual position of the spoon/whisk at the time of the call.</param>
  protected virtual Vector3 GetDirection(Vector3 toolPosition) {
    if (m_MixtureVolume == null) {
      // A zero direction makes Atan2(0, 0) return 0, so the angle reads as 0 until a volume is
      // set.
      return Vector3.zero;
    }
    else {
      return (toolPosition - m_MixtureVolume.m_Volume.position).normalized;
    }
  }
   
  /// <summary>
  /// Applies the shader on this asset to make this asset stick to the bowl.
  /// </summary>
  protected virtual void ApplyShader() {
    if (m_MixtureShaderClipping !=  null && m_UseFading) {
      // Each renderer gets its own material instance through .material, and the clip range runs
      // from the anchor height to that renderer's top.
      foreach (Renderer rend in GetComponentsInChildren<Renderer>()) {
        if (rend.material != null) {
          rend.material.shader = m_MixtureShaderClipping; 
          rend.material.SetFloat("_PositionMin", m_AssetFadeAnchor.position.y);
          rend.material.SetFloat("_PositionMax", rend.bounds.max.y);
          rend.material.SetFloat("_FadeDistance", m_AssetFadeDistance);
        }
      }
    }
  }

  /// <summary>
  /// Adds the total angle.
  /// </summary>
  /// <param name="angle">Angle.</param>
  protected virtual void AddTotalAngle(float angle) {
    // Each step is clamped to 0..completion, but the total itself is not capped. MixingFinished is
    // therefore sent again on every step after the threshold is reached.
    m_TotalAngle += Mathf.Clamp(angle, 0f, m_DegreesAmountCompletion); 
    if(m_TotalAngle >= m_DegreesAmountCompletion) {
      NotifyObservers(MixingToolController.eMixingEvent.MixingFinished);
    }
  }

  /// <summary>
  /// Compute the actual mixing with information computed in covariables.
  /// </summary>
  /// <param name="deltaAngle">Amount of degrees the tool turned since the last move.</param>
  protected virtual void OnMixing(float deltaAngle, float deltaTime) {
    // Signed velocity, so the mixture receives the stirring direction. deltaTime comes from the
    // touchable, and a zero value gives an infinite velocity.
    float rotationVelocity = deltaAngle / deltaTime;

    AddTotalAngle(Mathf.Abs(deltaAngle));
    m_Mixture.Mix(rotationVelocity, deltaAngle, MixedRatio);

    float maxHeigh = m_Mixture.GetHighestVolumeSize();
    
    if(maxHeigh < MIN_MIXING_MOVEMENT_THRESHOLD) {
      maxHeigh = MIN_MIXING_MOVEMENT_THRESHOLD;
    }

   
    // Example: a size of 80 is raised to 100, which gives a radius of 40; a size of 160 gives 100.
    m_MaxMixingDistance = Mathf.Clamp( maxHeigh  - MAX_MIXING_MOVEMENT_THRESHOLD, 0, maxHeigh);

    if(m_MaxMixingDistance > 0 && m_Tilt) {
      // offset is the horizontal position across the radius (-1..1 inside the circle). Lerp clamps
      // it, so the tilt never exceeds 20 degrees.
      float offset = (m_MixtureVolume.m_Volume.position.x - m_TouchableObject.transform.position.x) / m_MaxMixingDistance;
      
      // Lerp toward a negative maximum, then the sign of the offset is applied. A tool left of
      // centre (positive offset) leans to -20 degrees.
      float angle = Mathf.Lerp(0f,MAX_TILTING_ANGLE,Mathf.Abs(offset)) * (offset<0?-1:1);
      
      m_TouchableObject.transform.localEulerAngles = new Vector3( m_TouchableObject.transform.localEulerAngles.x,
                                                                    m_TouchableObject.transform.localEulerAngles.y,
                                                                    angle);
      
    }
  }
}
