using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A freezer: the oven's control (hold the button to chill, release inside the window) applied to
/// freezing, so a bake or freeze step view drives it as it drives an oven. Besides the oven's outcome,
/// it tells its step view's listeners FREEZER_SUCCESS when the dessert is frozen right and
/// FREEZER_FAIL when it is over-frozen. Its own state stays SUCCESS from the success until the
/// reaction VO has ended.
/// </summary>
public class Freezer : Oven
{
    #region Constants
    public const string EVENT_FREEZER_SUCCESS = "FREEZER_SUCCESS";
    public const string EVENT_FREEZER_FAIL = "FREEZER_FAIL";
    #endregion

    public enum FreezerState
    {
        NORMAL,
        SUCCESS,
        FINISHED,
    }

    #region Protected variables
    protected new FreezerState m_State;
    #endregion

    #region MonoBehaviour
    protected override void Update()
    {
        Oven.eState previousState = base.m_State;

        base.Update();

        // The oven has just left its success state: the checkmark and the reaction VO have started.
        if (previousState == Oven.eState.SUCCESS && base.m_State != Oven.eState.SUCCESS)
        {
            m_State = FreezerState.SUCCESS;
            SendStepEvent(EVENT_FREEZER_SUCCESS);
        }
    }
    #endregion

    #region Oven
    public override void End(bool success)
    {
        base.End(success);

        if (!success)
        {
            SendStepEvent(EVENT_FREEZER_FAIL);
        }
    }

    public override void Reset()
    {
        base.Reset();

        m_State = FreezerState.NORMAL;
    }

    protected override void OnVoReactionCompleted()
    {
        base.OnVoReactionCompleted();

        if (m_State == FreezerState.SUCCESS)
        {
            m_State = FreezerState.FINISHED;
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Sends a step event through the step view holding this freezer (the view parents its appliance),
    /// so the view's listeners hear it as if the view had sent it.
    /// </summary>
    private void SendStepEvent(string eventName)
    {
        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
        {
            foreach (View view in parent.GetComponents<View>())
            {
                MethodInfo sendEvent = view.GetType().GetMethod("SendEvent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string), typeof(object) }, null);
                if (sendEvent != null)
                {
                    sendEvent.Invoke(view, new object[] { eventName, null });
                    return;
                }
            }
        }
    }
    #endregion
}
