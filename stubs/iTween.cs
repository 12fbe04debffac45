// Part of the Unity engine stand-in: iTween, the tween library (a MonoBehaviour added to the tweened object).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens a GameObject's position, scale or rotation, or punches its scale, over "time" seconds or at
/// "speed" units (degrees) per second, after "delay" seconds, with an "easetype" and a "looptype". When
/// a tween ends, "oncomplete" is sent through SendMessage to "oncompletetarget" (default: the tweened
/// object) with "oncompleteparams". A new tween of a kind replaces the one of that kind on the object.
/// </summary>
public class iTween : MonoBehaviour
{
    #region Enums
    public enum EaseType
    {
        easeInOutQuad,
        easeOutExpo,
        linear,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }
    #endregion Enums

    #region Consts
    private const float DEFAULT_TIME = 1f;
    private const string MOVE = "move";
    private const string SCALE = "scale";
    private const string ROTATE = "rotate";
    private const string PUNCH_SCALE = "punchscale";
    #endregion Consts

    #region Members
    private string m_Kind;
    private Hashtable m_Args;
    private bool m_IsLocal;
    private float m_Time;
    private float m_Delay;
    private float m_Elapsed;
    private EaseType m_EaseType = EaseType.easeOutExpo;
    private LoopType m_LoopType = LoopType.none;
    private Vector3 m_From;
    private Vector3 m_To;
    private bool m_IsRunning;
    private bool m_IsStopped;
    #endregion Members

    #region Tweens
    /// <summary>
    /// Moves the object to "position" (a Vector3 or a Transform), in world space unless "islocal".
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, MOVE, args);
    }

    /// <summary>
    /// Scales the object to "scale" (a Vector3 or a Transform's local scale).
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, SCALE, args);
    }

    /// <summary>
    /// Rotates the object to the Euler angles "rotation" (a Vector3 or a Transform's), the shortest way
    /// on each axis, in world space unless "islocal".
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, ROTATE, args);
    }

    /// <summary>
    /// Shakes the object's scale by "amount", settling back to its scale by the end.
    /// </summary>
    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, PUNCH_SCALE, args);
    }

    /// <summary>
    /// Stops every tween on the object, where it stands.
    /// </summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Dispose();
        }
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other.m_Kind == kind)
            {
                other.Dispose();
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.m_Kind = kind;
        tween.m_Args = args;
        tween.m_IsLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.m_Delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        if (args.ContainsKey("easetype"))
        {
            object ease = args["easetype"];
            tween.m_EaseType = ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
        }
        if (args.ContainsKey("looptype"))
        {
            object loop = args["looptype"];
            tween.m_LoopType = loop is LoopType ? (LoopType)loop : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
        }
    }

    private void Dispose()
    {
        m_IsStopped = true;
        Destroy(this);
    }
    #endregion Tweens

    #region MonoBehaviour
    private void Update()
    {
        if (m_IsStopped)
        {
            return;
        }
        if (!m_IsRunning)
        {
            m_Delay -= Time.deltaTime;
            if (m_Delay > 0f)
            {
                return;
            }
            TweenStart();
        }
        m_Elapsed += Time.deltaTime;
        if (m_Time <= 0f || m_Elapsed >= m_Time)
        {
            TweenComplete();
        }
        else
        {
            Apply(m_Elapsed / m_Time);
        }
    }
    #endregion MonoBehaviour

    #region Running
    /// <summary>
    /// Takes the start values from the object as it is now and works out the tween's length.
    /// </summary>
    private void TweenStart()
    {
        m_IsRunning = true;
        m_Elapsed = 0f;
        switch (m_Kind)
        {
            case MOVE:
                m_From = m_IsLocal ? transform.localPosition : transform.position;
                m_To = Target("position");
                break;
            case SCALE:
                m_From = transform.localScale;
                m_To = Target("scale");
                break;
            case ROTATE:
                m_From = m_IsLocal ? transform.localEulerAngles : transform.eulerAngles;
                Vector3 to = Target("rotation");
                m_To = new Vector3(m_From.x + Mathf.DeltaAngle(m_From.x, to.x), m_From.y + Mathf.DeltaAngle(m_From.y, to.y), m_From.z + Mathf.DeltaAngle(m_From.z, to.z));
                break;
            case PUNCH_SCALE:
                m_From = transform.localScale;
                m_To = (Vector3)m_Args["amount"];
                break;
        }
        if (m_Args.ContainsKey("speed") && m_Kind != PUNCH_SCALE)
        {
            m_Time = Mathf.Abs(Vector3.Distance(m_From, m_To) / Convert.ToSingle(m_Args["speed"]));
        }
        else
        {
            m_Time = m_Args.ContainsKey("time") ? Convert.ToSingle(m_Args["time"]) : DEFAULT_TIME;
        }
    }

    /// <summary>
    /// The end value of the key: a Vector3, or a Transform's position, local scale or Euler angles.
    /// </summary>
    private Vector3 Target(string key)
    {
        Transform other = m_Args[key] as Transform;
        if (other == null)
        {
            return (Vector3)m_Args[key];
        }
        if (key == "scale")
        {
            return other.localScale;
        }
        if (key == "rotation")
        {
            return m_IsLocal ? other.localEulerAngles : other.eulerAngles;
        }
        return m_IsLocal ? other.localPosition : other.position;
    }

    /// <summary>
    /// Puts the object where the tween is at that fraction of its time.
    /// </summary>
    private void Apply(float percentage)
    {
        if (m_Kind == PUNCH_SCALE)
        {
            transform.localScale = m_From + new Vector3(Punch(m_To.x, percentage), Punch(m_To.y, percentage), Punch(m_To.z, percentage));
            return;
        }
        // At the end the object lands on the end value, also for curves that stop short of it.
        Vector3 value = percentage >= 1f ? m_To : new Vector3(Ease(m_From.x, m_To.x, percentage), Ease(m_From.y, m_To.y, percentage), Ease(m_From.z, m_To.z, percentage));
        switch (m_Kind)
        {
            case MOVE:
                if (m_IsLocal)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
                break;
            case SCALE:
                transform.localScale = value;
                break;
            case ROTATE:
                if (m_IsLocal)
                {
                    transform.localEulerAngles = value;
                }
                else
                {
                    transform.eulerAngles = value;
                }
                break;
        }
    }

    /// <summary>
    /// Puts the object at the tween's end, sends "oncomplete", then ends or loops.
    /// </summary>
    private void TweenComplete()
    {
        Apply(1f);
        SendCompletion();
        if (m_IsStopped)
        {
            return;
        }
        switch (m_LoopType)
        {
            case LoopType.none:
                Dispose();
                break;
            case LoopType.loop:
                m_Elapsed = 0f;
                Apply(0f);
                break;
            case LoopType.pingPong:
                m_Elapsed = 0f;
                Vector3 from = m_From;
                m_From = m_To;
                m_To = from;
                break;
        }
    }

    private void SendCompletion()
    {
        if (!m_Args.ContainsKey("oncomplete"))
        {
            return;
        }
        GameObject target = m_Args.ContainsKey("oncompletetarget") ? m_Args["oncompletetarget"] as GameObject : gameObject;
        if (target != null)
        {
            target.SendMessage((string)m_Args["oncomplete"], m_Args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion Running

    #region Curves
    private float Ease(float start, float end, float value)
    {
        switch (m_EaseType)
        {
            case EaseType.easeInOutQuad:
                value /= 0.5f;
                end -= start;
                if (value < 1f)
                {
                    return end / 2f * value * value + start;
                }
                value--;
                return -end / 2f * (value * (value - 2f) - 1f) + start;
            case EaseType.easeOutExpo:
                return (end - start) * (-Mathf.Pow(2f, -10f * value) + 1f) + start;
            default:
                return Mathf.Lerp(start, end, value);
        }
    }

    /// <summary>
    /// iTween's punch curve: a shake of the amplitude that dies out, 0 at both ends.
    /// </summary>
    private static float Punch(float amplitude, float value)
    {
        if (value == 0f || value == 1f || amplitude == 0f)
        {
            return 0f;
        }
        const float period = 0.3f;
        float shake = Mathf.Abs(amplitude) * Mathf.Pow(2f, -10f * value) * Mathf.Sin(value * (2f * Mathf.PI) / period);
        return amplitude > 0f ? shake : -shake;
    }
    #endregion Curves
}
