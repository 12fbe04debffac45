using UnityEngine;

/// <summary> 
/// Manages a "slicing" tool, knife-like tool used to cut sliceable assets or sent them to another position.
/// </summary>
public class CuttingTool : ApplianceTool {
  public enum eCuttingEvents {
    ToolTouchBegan,
    ToolMoved,
    ToolTouchEnded, 
    TargetReached,
    CuttingStopped
  }

  /// <summary>
  /// The cut sound plays once per slice, after 20% of the path is covered.
  /// </summary>
  private const float SFX_RATIO_THRESHOLD = .2f;

  /// <summary>
  /// Reference to the touchable object.
  /// </summary>
  public TouchableObject m_TouchableObject = null;

  /// <summary>
  /// Sound used for each cut the player makes.
  /// </summary>
  public AudioClip[] m_RandomSFX;

  /// <summary> 
  /// Current slice ratio of the knife.
  /// </summary>
  protected float m_CurrentRatio = 0f;

  protected Vector3 m_StartTouch = Vector3.zero;

  /// <summary>
  /// Is the knife moving in any direction ?
  /// </summary>
  protected bool m_IsSlicing;

  /// <summary>
  /// Stating from this position, going to <see cref="m_TargetPosition"/>,
  /// </summary>
  protected Vector3 m_StartPosition;

  /// <summary>
  /// to reach this position.
  /// </summary>
  protected Vector3 m_TargetPosition;

  protected Vector3 m_ProjectedTargetPosition;

  protected float m_DistanceToTarget;

  protected float m_CurrentTargetRatio;
  
  bool m_HasSFXPlayed = false;
  
  /// <summary>
  /// Gets the cutting ratio.
  /// </summary>
  public float CuttingRatio {
    get { return m_CurrentRatio; }
  }

  protected override void Start() {
    base.Start();
    InactivityManager.Instance.AddInactivityObject(this.gameObject);
  }

  protected override void OnDestroy() {
    base.OnDestroy();
    m_TouchableObject = null;
  }

  /// <summary>
  /// Stats the knife sliding from bottom to top.
  /// </summary>
  public virtual void StartSlicing(Vector3 target) {
    EnableAppliance(true);
    m_StartPosition = transform.position;
    m_TargetPosition = target;
    // Only x and y count toward the path length. A target equal to the start makes this zero, and
    // ratio divisions by it become invalid.
    m_DistanceToTarget = Vector2.Distance(new Vector2(m_StartPosition.x, m_StartPosition.y),
                                            new Vector2(m_TargetPosition.x, m_TargetPosition.y));
    Reset();
  }

  /// <summary>
  /// End the slicing of the asset chosen by the user.
  /// </summary> 
  public virtual void StopSlicing() {
    m_IsSlicing = false;
  }

  /// <summary>
  /// Reset this instance.
  /// </summary>
  public override void Reset() {
    base.Reset();
    m_IsSlicing = false;
    m_CurrentRatio = 0;
    m_CurrentTargetRatio = 0;
    m_HasSFXPlayed = false;
  }

  /// <summary>
  /// Receive notification from observed objects.
  /// </summary>
  /// <param name="subject">Subject.</param>
  /// <param name="args">Arguments.</param>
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

  public override void EnableAppliance(bool enable) {
    base.EnableAppliance(enable);
    if (enable) {
      InactivityManager.Instance.StartInactivityObject();
    } else {
      InactivityManager.Instance.StopAllInactivityObjects();
    }
    m_TouchableObject.IsActive = enable;
  }

  /// <summary>
  /// The knife tries to go from <see cref="m_StartPosition"/> to <see cref="m_TargetPosition"/>.
  /// </summary>
  /// <param name="ratio">how far the knife went from <see cref="m_StartPosition"/> to <see cref="m_TargetPosition"/></param>
  protected virtual void MoveTowardsTarget(float ratio) {
    transform.position = Vector3.Lerp(m_StartPosition, m_TargetPosition, ratio);
    m_CurrentRatio = ratio;

    OnToolMoved();

    // Exact equality holds because the ratios come from Clamp01 or Clamp, which return the bound
    // itself.
    if (ratio == 1f) {
      m_IsSlicing = false;
      NotifyObservers(eCuttingEvents.TargetReached);
    } else {
      NotifyObservers(eCuttingEvents.ToolMoved);
    }

    if (ratio > SFX_RATIO_THRESHOLD && !m_HasSFXPlayed && m_RandomSFX != null && m_RandomSFX.Length > 0) {
      int clipIndex = UnityEngine.Random.Range(0, m_RandomSFX.Length);
      // A null clip leaves the flag unset, so a later move picks again.
      if( null != m_RandomSFX[clipIndex] ) {
        AudioManager.Instance.PlaySFX( m_RandomSFX[clipIndex] );
        m_HasSFXPlayed = true;
      }
    }
  }

  protected virtual void OnToolMoved() {}

  /// <summary>
  /// Prepare calculations hapening in ToolTouchMoved
  /// </summary>
  protected virtual void OnToolTouchBegan() {
    InactivityManager.Instance.StopAllInactivityObjects();
    m_StartTouch = m_TouchableObject.LastTouchWorldPosition;
    Vector3 toTarget = (m_TargetPosition - transform.position);
    // The knife's remaining path is replayed from the touch point, so the drag is compared in
    // touch space.
    m_ProjectedTargetPosition = new Vector3( m_StartTouch.x + toTarget.x, m_StartTouch.y + toTarget.y, 0);
    NotifyObservers(eCuttingEvents.ToolTouchBegan);
  }

  protected virtual void OnToolTouchMoved() {
  }

  protected virtual void OnToolTouchEnded() {
    InactivityManager.Instance.StartInactivityObject();
    NotifyObservers(eCuttingEvents.ToolTouchEnded);
  }

  protected bool IsMovingTowardsTarget(Vector3 position) {
    // Find if the direction is the same as the slope, which is projected at the beginning of slicing
    TelraTia.Math.Line slope = new TelraTia.Math.Line(new Vector2(m_StartTouch.x, m_StartTouch.y), new Vector2 (m_ProjectedTargetPosition.x,m_ProjectedTargetPosition.y));
    TelraTia.Math.Line movement = new TelraTia.Math.Line(new Vector2(m_StartTouch.x, m_StartTouch.y), new Vector2(position.x, position.y));
   
    // A non-negative dot product accepts any drag up to 90 degrees off the cut direction.
    return TelraTia.Math.Line.Dot(slope, movement) >= 0;
  }

  protected virtual void SetTargetRatio(Vector3 touchPosition) {
    // Get the angle (degrees)
    float angleDegrees = Vector2.Angle(new Vector2(m_ProjectedTargetPosition.x-m_StartTouch.x, m_ProjectedTargetPosition.y-m_StartTouch.y), new Vector2(touchPosition.x-m_StartTouch.x, touchPosition.y-m_StartTouch.y));
    float distanceFrom = (new Vector2(touchPosition.x-m_StartTouch.x, touchPosition.y-m_StartTouch.y)).magnitude;
    
    // Project the vector on the slope using the dotvector (Euclidian DOT vector projection)
    float projectionLength = distanceFrom * Mathf.Cos(angleDegrees*Mathf.Deg2Rad);
    
    float currentDistance = m_CurrentTargetRatio * m_DistanceToTarget;
    // Example: a target ratio of 0.4 on a path of 200 with a 40 projection gives (80 + 40) / 200 = 0.6.
    float newRatio = Mathf.Clamp01((currentDistance + projectionLength )/ m_DistanceToTarget);
    
    // The target ratio only increases, so dragging back never pulls the knife back.
    if (newRatio > m_CurrentTargetRatio) {
      m_CurrentTargetRatio = newRatio;
    }
    
    float totalDist = Vector2.Distance(new Vector2(m_StartTouch.x, m_StartTouch.y), new Vector2(m_ProjectedTargetPosition.x,m_ProjectedTargetPosition.y));
       
    // The reference touch advances along the slope by the projected amount, so the next move
    // measures only new progress.
    m_StartTouch = new Vector3(Mathf.Lerp(m_StartTouch.x, m_ProjectedTargetPosition.x, projectionLength/totalDist),
                               Mathf.Lerp(m_StartTouch.y, m_ProjectedTargetPosition.y, projectionLength/totalDist),
                               0);
    if ( projectionLength/totalDist >= 1) {
      m_CurrentTargetRatio = 1;
    }
    m_IsSlicing = true;
  }
}

public class FineKnife : CuttingTool {
  protected override void OnToolTouchMoved() {
    base.OnToolTouchMoved();
    if (IsMovingTowardsTarget(m_TouchableObject.LastTouchWorldPosition)) {
      SetTargetRatio(m_TouchableObject.LastTouchWorldPosition);
      MoveTowardsTarget(m_CurrentTargetRatio);
    }
  }
  
  protected override void OnToolTouchEnded() {
    base.OnToolTouchEnded();
    NotifyObservers(eCuttingEvents.CuttingStopped);
  }
}

public class RegularKnife : CuttingTool {
  public const float SLICING_REGULAR_KNIFE_VELOCITY = 150f;
  public const float SIDE_SLICING_VELOCITY = 200f;
  
  public Transform m_ToolObject;
  
  public float m_SlicingVelocity = SLICING_REGULAR_KNIFE_VELOCITY; 
  public Vector3 m_Displacement = Vector3.zero;
  public float m_SideSlicingVelocity = SIDE_SLICING_VELOCITY;
  
  protected float m_SideSlicingTime;

  protected void Update() {
    if(PauseManager.Instance.IsPaused) {
      return;
    }

    if (m_IsSlicing) {
      // A fixed world speed converted into a ratio step. Example: 150 units/s over a distance of
      // 300 is 0.5 per second.
      float amount = m_SlicingVelocity * Time.deltaTime / m_DistanceToTarget;
      m_CurrentRatio = Mathf.Clamp(m_CurrentRatio + amount,
                                   0,
                                   m_CurrentTargetRatio);
      
      // Reaching the target ratio stops movement until the next drag raises the target.
      if (m_CurrentRatio == m_CurrentTargetRatio) {
        OnToolReachedTargetRatio();
      }
      MoveTowardsTarget(m_CurrentRatio);
    }
  }
  
  protected virtual void OnToolReachedTargetRatio() {
    m_IsSlicing = false;
    NotifyObservers(eCuttingEvents.CuttingStopped);
  }
  
  protected override void OnToolTouchMoved() {
    base.OnToolTouchMoved();
    if (IsMovingTowardsTarget(m_TouchableObject.LastTouchWorldPosition)) {
      SetTargetRatio(m_TouchableObject.LastTouchWorldPosition);
    }
  }
    
  protected override void OnToolMoved() { 
    float distanceLeftRight = Vector2.Distance(new Vector2(-m_Displacement.x, -m_Displacement.y),
                                               new Vector2( m_Displacement.x,  m_Displacement.y));
    // Duration of one sweep between -m_Displacement and +m_Displacement; a zero displacement or
    // velocity makes it zero or invalid.
    float timeLeftRight = distanceLeftRight / m_SideSlicingVelocity;
    m_SideSlicingTime += Time.deltaTime;
      
    // PingPong swings the blade back and forth, which gives the sawing motion.
    float positionInCycle = Mathf.PingPong(m_SideSlicingTime, timeLeftRight);
    m_ToolObject.localPosition = Vector3.Lerp(new Vector3(-m_Displacement.x, -m_Displacement.y, m_ToolObject.localPosition.z),
                                              new Vector3( m_Displacement.x,  m_Displacement.y, m_ToolObject.localPosition.z),
                                              positionInCycle / timeLeftRight);
  }
}
