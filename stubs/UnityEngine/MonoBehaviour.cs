// Part of the Unity engine stand-in: MonoBehaviour (enabled state, life cycle messages, coroutines).
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A scripted component. Its message methods (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
    /// OnDestroy...) are found by name and called by the player loop. `enabled` really lives on
    /// UnityEngine.Behaviour; folded in here because Behaviour is never named.
    /// </summary>
    public partial class MonoBehaviour : Component
    {
        #region Members
        [SerializeField] private bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_Started;
        private bool m_EnableSent;
        private bool m_DestroySent;
        #endregion Members

        #region Properties
        /// <summary>
        /// Enabled behaviours get Start, Update and LateUpdate; changing it sends OnEnable/OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    if (gameObject.InScene)
                    {
                        UpdateState();
                    }
                }
            }
        }

        /// <summary>
        /// Enabled, on an active scene object, and not destroyed.
        /// </summary>
        internal bool IsActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && gameObject.InScene && gameObject.activeInHierarchy; }
        }
        #endregion Properties

        #region Coroutines
        /// <summary>
        /// Runs the routine now up to its first yield; it then resumes in the frames to come.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.InScene || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            Coroutine.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(this, null);
        }
        #endregion Coroutines

        #region Life cycle
        /// <summary>
        /// Awakes the behaviour once its object is active in the scene, then sends OnEnable or OnDisable
        /// when its active-and-enabled state changed.
        /// </summary>
        internal void UpdateState()
        {
            if (m_Destroyed || m_DestroySent || !gameObject.InScene)
            {
                return;
            }
            if (!m_Awoken && gameObject.activeInHierarchy)
            {
                m_Awoken = true;
                EngineHost.SendLifeCycleMessage(this, "Awake");
            }
            bool enabledNow = m_Awoken && IsActiveAndEnabled;
            if (enabledNow != m_EnableSent)
            {
                m_EnableSent = enabledNow;
                EngineHost.SendLifeCycleMessage(this, enabledNow ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// OnDisable (if enabled) and OnDestroy (if awoken) as the behaviour is destroyed; its coroutines stop.
        /// </summary>
        internal void SendDestroyMessages()
        {
            if (m_Destroyed || m_DestroySent)
            {
                return;
            }
            m_DestroySent = true;
            StopAllCoroutines();
            if (m_EnableSent)
            {
                m_EnableSent = false;
                EngineHost.SendLifeCycleMessage(this, "OnDisable");
            }
            if (m_Awoken)
            {
                EngineHost.SendLifeCycleMessage(this, "OnDestroy");
            }
            StopAllCoroutines();
        }
        #endregion Life cycle
    }
}
