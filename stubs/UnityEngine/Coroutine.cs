// Part of the Unity engine stand-in: a running coroutine and the scheduling of every coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A coroutine started by a MonoBehaviour. `yield return null` resumes it after the next Update,
    /// WaitForSeconds once that much game time has passed, WaitForEndOfFrame at the end of the frame,
    /// and a yielded IEnumerator runs to completion first.
    /// </summary>
    public sealed partial class Coroutine
    {
        #region Members
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        private readonly MonoBehaviour m_Owner;
        private readonly IEnumerator m_Routine;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private bool m_Done;
        private bool m_AtEndOfFrame;
        private int m_ResumeFrame;
        private double m_ResumeTime;
        #endregion Members

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_Stack.Push(routine);
        }

        #region Scheduling
        internal static void Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            s_Running.Add(coroutine);
            coroutine.Step();
            if (coroutine.m_Done)
            {
                s_Running.Remove(coroutine);
            }
        }

        /// <summary>
        /// Stops the owner's coroutine started with that routine, or all of the owner's when routine is null.
        /// </summary>
        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine coroutine in s_Running.ToArray())
            {
                if (ReferenceEquals(coroutine.m_Owner, owner) && (routine == null || ReferenceEquals(coroutine.m_Routine, routine)))
                {
                    coroutine.m_Done = true;
                    s_Running.Remove(coroutine);
                }
            }
        }

        internal static void StopEverything()
        {
            s_Running.Clear();
        }

        /// <summary>
        /// Resumes the coroutines that wait for this point of the frame (after Update, or at its end).
        /// </summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_Running.ToArray())
            {
                if (Object.IsNull(coroutine.m_Owner))
                {
                    coroutine.m_Done = true;
                    s_Running.Remove(coroutine);
                    continue;
                }
                if (coroutine.m_Done || coroutine.m_AtEndOfFrame != endOfFrame ||
                    EngineHost.FrameCount < coroutine.m_ResumeFrame || EngineHost.s_Time < coroutine.m_ResumeTime)
                {
                    continue;
                }
                coroutine.Step();
                if (coroutine.m_Done)
                {
                    s_Running.Remove(coroutine);
                }
            }
        }
        #endregion Scheduling

        #region Stepping
        /// <summary>
        /// Runs the routine up to its next yield and notes what it waits for.
        /// </summary>
        private void Step()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    m_Done = true;
                    return;
                }
                IEnumerator current = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = current.MoveNext();
                }
                catch (Exception exception)
                {
                    EngineHost.Report(exception);
                    m_Done = true;
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object instruction = current.Current;
                IEnumerator nested = instruction as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                WaitForSeconds wait = instruction as WaitForSeconds;
                m_AtEndOfFrame = instruction is WaitForEndOfFrame;
                m_ResumeFrame = m_AtEndOfFrame ? EngineHost.EndOfFrameStamp : EngineHost.FrameCount + 1;
                m_ResumeTime = wait != null ? EngineHost.s_Time + wait.m_Seconds : 0.0;
                return;
            }
        }
        #endregion Stepping
    }
}
