// Part of the Unity engine stand-in: Animation (named clips played, queued and stopped; advanced by the loop).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays named clips one at a time; the player loop advances the playing clip's time each frame.
    /// </summary>
    public sealed partial class Animation : Component
    {
        #region Members
        [SerializeField] private List<AnimationState> m_States = new List<AnimationState>();
        private readonly Queue<string> m_Queued = new Queue<string>();
        #endregion Members

        #region Clips
        /// <summary>
        /// Host-facing: adds a named clip of the given length in seconds (the first one is the default clip).
        /// </summary>
        public void AddClip(string name, float length)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.m_Length = length;
            }
            else
            {
                m_States.Add(new AnimationState(name, length));
            }
        }

        /// <summary>
        /// The state of the named clip, or null.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in m_States)
                {
                    if (state.m_Name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }
        #endregion Clips

        #region Playing
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_States)
                {
                    if (state.m_Playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.m_Playing;
        }

        /// <summary>
        /// Plays the default (first) clip.
        /// </summary>
        public bool Play()
        {
            return m_States.Count > 0 && Play(m_States[0].m_Name);
        }

        /// <summary>
        /// Plays the named clip from its current time, stopping the others.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in m_States)
            {
                if (other != state && other.m_Playing)
                {
                    other.Stop();
                }
            }
            state.m_Playing = true;
            return true;
        }

        /// <summary>
        /// Plays the named clip once the playing ones have ended (at once if none plays).
        /// </summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState state = this[animation];
            if (state != null)
            {
                if (isPlaying)
                {
                    m_Queued.Enqueue(animation);
                }
                else
                {
                    Play(animation);
                }
            }
            return state;
        }

        /// <summary>
        /// Stops and rewinds every clip, and forgets the queued ones.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState state in m_States)
            {
                state.Stop();
            }
            m_Queued.Clear();
        }

        internal override void Advance(float deltaTime)
        {
            bool playing = false;
            foreach (AnimationState state in m_States)
            {
                if (state.m_Playing)
                {
                    playing |= state.Advance(deltaTime);
                }
            }
            if (!playing && m_Queued.Count > 0)
            {
                Play(m_Queued.Dequeue());
            }
        }
        #endregion Playing
    }
}
