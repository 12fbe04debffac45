using System;
using UnityEngine;

/// <summary>
/// Contains all elements of a mixing tool.
/// Parent to a MixingToolGroup and a MixingTool.
/// </summary>
public class MixingToolController : SubjectObserver {
  /// <summary>
  /// Events from the tool are forwarded to this controller's own observers after local handling.
  /// </summary>
  public enum eMixingEvent {
    MixingToolReady,
    MixingBegan,
    Mixing,
    MixingEnd,
    MixingFinished, 
    MixingToolReadyToExit,
    MixingToolRemoved,
    MixingExit
  }

  /// <summary>
  /// Default value for m_MixingToolDestinationRatio, which nothing in this class reads.
  /// </summary>
  protected const float MIXING_SPOON_DESTINATION_RATIO = 0.45f;
  public const float TOOL_MOVEMENT_VELOCITY = 650f;
  protected const float TOOL_ROTATION_VELOCITY = 25f;

  /// <summary>
  /// The mixing tool object instance.
  /// </summary>
  protected MixingTool m_MixingTool;

  /// <summary>
  /// The parent bowl.
  /// </summary>
  protected Bowl m_Bowl;

  /// <summary>
  /// A reference to the mixing scene setup.
  /// </summary>
  protected MixingSceneSetup m_SceneSetup;

  /// <summary>
  /// The scalable mixture of this mixing tool.
  /// </summary>
  protected ScalableMixture m_Mixture;

  /// <summary>
  /// The mixing tool destination ratio.
  /// </summary>
  public float m_MixingToolDestinationRatio = MIXING_SPOON_DESTINATION_RATIO;
  public float m_ToolMovementVelocity =  TOOL_MOVEMENT_VELOCITY;

  /// <summary>
  /// Gets the mixing tool.
  /// </summary>
  /// <value>The mixing tool.</value>
  public MixingTool MixingTool { get { return m_MixingTool; } }

  /// <summary>
  /// Gets the scalable mixture.
  /// </summary>
  /// <value>The scalable mixture.</value>
  public ScalableMixture ScalableMixture { get { return m_Mixture; } }

  /// <summary>
  /// Returns the mixed ratio of the mixing tool.
  /// </summary>
  public float MixingRatio {
    get { return m_MixingTool != null ? m_MixingTool.MixedRatio : 0; }
  }

  /// <summary>
  /// Set references to parent components.
  /// </summary>
  protected virtual void Awake() {
    m_Bowl = GetComponent<Bowl>();
    // m_Mixture stays null unless the bowl's current content is a ScalableMixture. Later methods
    // use it without a check, except in MixingEnd.
    if((m_Bowl != null) && (m_Bowl.BowlContentController != null) && (m_Bowl.BowlContentController.CurrentBowlContent != null)) {
      if(m_Bowl.BowlContentController.CurrentBowlContent is ScalableMixture) {
        m_Mixture = m_Bowl.BowlContentController.CurrentBowlContent as ScalableMixture;
      }
    }  
  }

  protected override void OnDestroy() {
    base.OnDestroy();
    if(m_MixingTool != null) {
      m_MixingTool.UnregisterObserver(this);
      m_MixingTool = null;
    }
    StopItween();
    m_Bowl = null;
    m_SceneSetup = null;
    m_Mixture = null;
  }

  /// <summary>
  /// Receives the notification from MixingTool.
  /// </summary>
  /// <param name="subject">Subject.</param>
  /// <param name="args">Arguments.</param>
  public override void OnNotify(ISubject subject, System.Object args) {
    if(subject is MixingTool && args is eMixingEvent) {
      switch((eMixingEvent)args) {
        case eMixingEvent.MixingEnd:
          if(m_Mixture != null) {
            // A zero-velocity mix on release lets the mixture settle at the current ratio.
            m_Mixture.Mix(0f, 0f, m_MixingTool.MixedRatio);
          }
          if(m_MixingTool.MixedRatio >= 1f) {
            NotifyObservers(eMixingEvent.MixingToolReadyToExit);
          }
          break;
        case eMixingEvent.MixingExit:
          // A tool still travelling into the bowl is only stopped; one inside is tweened back out.
          if(m_MixingTool.IsInsideBowl) {
            RemoveToolFromBowl();
          } else {
            StopItween();
          }
          break;
        case eMixingEvent.Mixing:
          m_Bowl.BowlContentController.OnMixingAction(m_MixingTool.MixedRatio);
          if (m_MixingTool.m_UseFading) {
            UpdateFadeAnchorOnTool();
          }
          break;
      }
      // Every tool event, including unhandled ones, is forwarded after the handling above.
      NotifyObservers((eMixingEvent)args);
    }
  }

  /// <summary>
  /// Moves the mixing tool out of the bowl.
  /// </summary>
  public virtual void RemoveToolFromBowl() {
    if(m_MixingTool != null) {
      // The tool is unparented first so the outbound tween is not dragged along by the mixture
      // volume it was attached to.
      m_MixingTool.transform.parent = null;
      Vector3 destination = m_MixingTool.transform.position + m_MixingTool.m_MixingOffset;
      // Depth returns to the start anchor's plane; m_SceneSetup must have been set through
      // MoveToolToBowl.
      destination.z = m_SceneSetup.m_MixToolStartAnchor.position.z;

      StopItween();
      System.Collections.Hashtable tweenProps = new System.Collections.Hashtable();
      tweenProps.Add("position", destination);
      tweenProps.Add("easetype", iTween.EaseType.easeInOutQuad);
      tweenProps.Add("speed", m_ToolMovementVelocity);
      tweenProps.Add("oncomplete", "OnToolRemovedFromBowl");
      tweenProps.Add("oncompleteparams", m_MixingTool.gameObject);
      tweenProps.Add("oncompletetarget", gameObject);
      iTween.MoveTo(m_MixingTool.gameObject, tweenProps);
    }
  }

  /// <summary>
  /// Unload the mixing tool object.
  /// </summary>
  public virtual void UnloadMixingTool() {
    if (m_MixingTool != null) {
      // Destroyed immediately so the reference cannot outlive the object within the same frame.
      DestroyImmediate(m_MixingTool.gameObject); 
      m_MixingTool = null;
    }
  }

  public virtual Vector3 GetMixingToolFadeAnchorDestinationInBowl(MixingTool mixingTool) {
    Volume resultVolume = m_Mixture.GetHighestContentVolumeBetweenLiquidAndMixedPowder();
    float ratio = m_Mixture.GetHighestRatioBetweenLiquidAndMixedPowder();
    float deltaHeight = m_MixingTool.m_FadingStartAnchor.position.y - m_MixingTool.ToolBottomPosition().y;

    // The y offset moves from -(offset.y + deltaHeight) when the ratio is 0 to 0 when the ratio is
    // 1. Example: with deltaHeight 50, offset.y 10 and a ratio of 0.5, y = 25 - 5 - 50 = -30.
    Vector3 additionnalOffset = new Vector3(mixingTool.m_MixingOffset.x, deltaHeight * ratio - mixingTool.m_MixingOffset.y * (1-  ratio) - deltaHeight, mixingTool.m_MixingOffset.z);
    return (resultVolume != null ? resultVolume.m_Volume.transform.position : m_Mixture.transform.position) + additionnalOffset;
  }

  public virtual Vector3 UpdateMixingToolFadeAnchor() {
    float ratio =  m_Mixture.GetHighestRatioBetweenLiquidAndMixedPowder();
    // The fade anchor rises from the tool's bottom toward its fading start anchor as the highest
    // volume ratio grows.
    return new Vector3(m_MixingTool.ToolBottomPosition().x, Mathf.Lerp(m_MixingTool.ToolBottomPosition().y, m_MixingTool.m_FadingStartAnchor.position.y, ratio), m_MixingTool.ToolBottomPosition().z);
  }

  /// <summary>
  /// Initializes mixing tool related parameters of the mixture.
  /// </summary>
  public virtual void Init(MixingTool mixingTool) {
    if(mixingTool != null) {
      m_MixingTool = mixingTool;
      m_MixingTool.RegisterObserver(this);
    }
  }

  /// <summary>
  /// Moves the tool to bowl.
  /// </summary>
  public virtual void MoveToolToBowl(MixingSceneSetup sceneSetup) {
    m_SceneSetup = sceneSetup;
    PositionToolToBowlTop();
  }

  protected void UpdateFadeAnchorOnTool()  {
   if (m_SceneSetup.m_MixToolFadeAnchor != null) {
      m_SceneSetup.m_MixToolFadeAnchor.position = UpdateMixingToolFadeAnchor();
    }
  }

  /// <summary>
  /// Get the height ratio of the liquid or mixed powder used for the anchor of the mixing tool that will fade.
  /// </summary>
  /// <returns>The volume ratio.</returns>
  protected float GetVolumeRatio() {
    Volume volume = m_Mixture.m_LiquidVolume;
    float ratio = volume.Ratio;
    // Falls back to the mixed powder volume only when there is no liquid. In that case the
    // powder's x scale is used as the ratio.
    if (volume.Ratio <= 0f) {
      volume = m_Mixture.m_MixedPowderVolume;
      if (volume != null && volume.Ratio > 0f) {
        ratio = m_Mixture.m_MixedPowderVolume.m_Volume.localScale.x;
      } else {
        ratio = 0f;
      }
    }
    return ratio;
  }

  /// <summary>
  /// Stops the mixing tool tween.
  /// </summary>
  protected virtual void StopItween() {
    if(m_MixingTool != null) {
      iTween.Stop(m_MixingTool.gameObject);
    }
  }

  /// <summary>
  /// Tween the mixing tool to the center of the bowl for mixing.
  /// </summary>
  protected virtual void PositionToolToBowlTop() {
    Vector3 destination = m_Mixture.transform.position + m_MixingTool.m_MixingOffset +
                                          new Vector3(0f, BakingUtils.GetHeightExtent(m_MixingTool.gameObject), 0f);
    destination.z = m_Bowl.m_AddIngredientAnchor.position.z;

    StopItween();
    System.Collections.Hashtable tweenProps = new System.Collections.Hashtable();
    tweenProps.Add("position", destination);
    tweenProps.Add("easetype", iTween.EaseType.easeInOutQuad);
    tweenProps.Add("speed", m_ToolMovementVelocity);
    tweenProps.Add("oncomplete", "OnToolPositionnedOverMixture");
    tweenProps.Add("oncompleteparams", m_MixingTool.gameObject);
    tweenProps.Add("oncompletetarget", gameObject);
    iTween.MoveTo(m_MixingTool.gameObject, tweenProps);
  }

  
  /// <summary>
  /// Completion of movement over the surface.
  /// Initializes the movement over the volume of the mixture.
  /// </summary>
  protected virtual void OnToolPositionnedOverMixture(GameObject toolObject) {
    Vector3 calculatedDestination = GetMixingToolDestinationInBowl(m_MixingTool);

    if (m_MixingTool.m_UseFading && m_SceneSetup.m_MixToolFadeAnchor != null) {
      m_SceneSetup.m_MixToolFadeAnchor.position = GetMixingToolFadeAnchorDestinationInBowl(m_MixingTool);
      m_MixingTool.AssetFadeAnchor = m_SceneSetup.m_MixToolFadeAnchor;
    }
    // Set before the descent tween, so an exit during descent takes the tool back out rather than
    // only stopping it.
    m_MixingTool.IsInsideBowl = true;

    StopItween();
    System.Collections.Hashtable tweenProps = new System.Collections.Hashtable();
    tweenProps.Add("position", calculatedDestination); 
    tweenProps.Add("easetype", iTween.EaseType.easeInOutQuad);
    tweenProps.Add("speed", m_ToolMovementVelocity); 
    tweenProps.Add("oncomplete", "OnToolPositionnedInMixture");
    tweenProps.Add("oncompleteparams", m_MixingTool.gameObject);
    tweenProps.Add("oncompletetarget", gameObject);
    iTween.MoveTo(m_MixingTool.gameObject, tweenProps);
    
    // Manual tools tilt 15 degrees while descending; automatic tools keep their rotation.
    if(!(m_MixingTool is AutomaticMixingTool)) {
      System.Collections.Hashtable rotationTweenProps = new System.Collections.Hashtable();
      rotationTweenProps.Add("rotation",  new Vector3(m_MixingTool.transform.localEulerAngles.x, m_MixingTool.transform.localEulerAngles.y, m_MixingTool.transform.localEulerAngles.z - 15));
      rotationTweenProps.Add("easetype", iTween.EaseType.easeInOutQuad);
      rotationTweenProps.Add("speed", TOOL_ROTATION_VELOCITY);
      iTween.RotateTo(m_MixingTool.gameObject, rotationTweenProps);
    }
  }

  /// <summary>
  /// Gets the destination of the mixing tool in bowl, on the highest content volume.
  /// </summary>
  /// <returns>The mixing tool destination in bowl.</returns>
  protected virtual Vector3 GetMixingToolDestinationInBowl(MixingTool mixingTool) {
    Volume resultVolume = m_Mixture.GetHighestContentVolumeBetweenLiquidAndMixedPowder();
    if(resultVolume != null) {
      return resultVolume.m_Volume.transform.position + new Vector3(0, 0, m_MixingTool.m_MixingOffset.z);
    } else {
      return m_Mixture.transform.position + new Vector3(0, 0, m_MixingTool.m_MixingOffset.z);
    }
  }

  /// <summary>
  /// Completion of movement over the volume of the mixture.
  /// Initializes the movement by dragging manually the mixing tool in circles.
  /// </summary>
  protected virtual void OnToolPositionnedInMixture(GameObject mixingToolObject) {
    m_MixingTool.EnableAppliance(true);
    InactivityManager.Instance.StartInactivityObject();

    Volume highestVolume = m_Mixture.GetHighestContentVolumeBetweenLiquidAndMixedPowder();

    m_MixingTool.ScalableMixture = m_Mixture;
    // ScalableMixture must be assigned first, because this setter reads it to size the mixing
    // radius.
    m_MixingTool.MixtureVolume = highestVolume;
    // Parenting to the volume makes the tool follow the volume as it rises or scales.
    m_MixingTool.transform.parent = (highestVolume == null ? m_Mixture.transform : highestVolume.transform);
  }

  /// <summary>
  /// Removal from bowl was performed succesfully. 
  /// If the mixing tool has been removed voluntarely, notify the removal.
  /// Otherwise stick to program order and do nothing. 
  /// </summary>
  /// <param name="toolObject">Tool object.</param>
  protected virtual void OnToolRemovedFromBowl(GameObject toolObject) {
    // m_MixingTool is used here before the null check below.
    if (!m_MixingTool.MarkedAsHiding) {
      NotifyObservers(eMixingEvent.MixingToolRemoved);
    }

    if(m_MixingTool != null) {
      m_MixingTool.IsInsideBowl = false;
    }
  }
}
