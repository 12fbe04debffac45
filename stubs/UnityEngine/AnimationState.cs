// Part of the Unity engine stand-in: AnimationState (a named clip's time, speed, length and play state).
using System;

namespace UnityEngine
{
    /// <summary>
    /// The state of one clip of an Animation: its time moves on at its speed while it plays.
    /// </summary>
    [Serializable]
    public sealed partial class AnimationState
    {
        #region Members
        [SerializeField] internal string m_Name;
        [SerializeField] internal float m_Length;
        [SerializeField] internal WrapMode m_WrapMode;
        private float m_Time;
        private float m_Speed = 1f;
        internal bool m_Playing;
        #endregion Members

        private AnimationState()
        {
        }

        internal AnimationState(string name, float length)
        {
            m_Name = name;
            m_Length = length;
        }

        #region Properties
        public string name
        {
            get { return m_Name; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        /// <summary>
        /// Seconds into the clip (a looping clip's time keeps growing past its length).
        /// </summary>
        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public float length
        {
            get { return m_Length; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }
        #endregion Properties

        /// <summary>
        /// Moves time on; a clip that does not loop stops and rewinds at its end. True while it plays.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            m_Time += deltaTime * m_Speed;
            if (m_WrapMode != WrapMode.Loop && ((m_Speed > 0f && m_Time >= m_Length) || (m_Speed < 0f && m_Time <= 0f)))
            {
                Stop();
            }
            return m_Playing;
        }

        internal void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }
    }
}
