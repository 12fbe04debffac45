// Part of the Unity engine stand-in: ParticleSystem (its settings; plays for its duration).
namespace UnityEngine
{
    /// <summary>
    /// A particle emitter: only its settings and play state are kept; once played it plays for its duration.
    /// </summary>
    public sealed partial class ParticleSystem : Component
    {
        #region Members
        [SerializeField] private float m_StartDelay;
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private float m_StartSpeed = 5f;
        [SerializeField] private float m_StartSize = 1f;
        [SerializeField] private Color m_StartColor = Color.white;
        [SerializeField] private float m_Duration = 1f;
        [SerializeField] private bool m_EnableEmission = true;
        private float m_Time;
        private bool m_Playing;
        #endregion Members

        #region Settings
        public float startDelay
        {
            get { return m_StartDelay; }
            set { m_StartDelay = value; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime; }
            set { m_StartLifetime = value; }
        }

        public float startSpeed
        {
            get { return m_StartSpeed; }
            set { m_StartSpeed = value; }
        }

        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }

        public Color startColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        /// <summary>
        /// Seconds one play lasts (the setter is host-facing; 1 s by default).
        /// </summary>
        public float duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        public bool enableEmission
        {
            get { return m_EnableEmission; }
            set { m_EnableEmission = value; }
        }
        #endregion Settings

        #region Playing
        /// <summary>
        /// Seconds into the current play.
        /// </summary>
        public float time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>
        /// Starts playing from the beginning (a playing system goes on).
        /// </summary>
        public void Play()
        {
            if (!m_Playing)
            {
                m_Playing = true;
                m_Time = 0f;
            }
        }

        public void Stop()
        {
            m_Playing = false;
        }

        internal override void Advance(float deltaTime)
        {
            if (m_Playing)
            {
                m_Time += deltaTime;
                if (m_Time >= m_Duration)
                {
                    m_Playing = false;
                }
            }
        }
        #endregion Playing
    }
}
