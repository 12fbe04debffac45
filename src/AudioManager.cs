using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: one-shot SFX, looping SFX by tag (start, loop and end clips), VO clips with
/// a completion callback, the payoff fanfare and the menu music. What plays is kept with its time left,
/// so IsSFXPlaying and IsLoopingSFXPlaying answer for real. Sounds run on unscaled time, so they go on
/// while the game is paused.
/// </summary>
public class AudioManager : MonoBehaviour
{
    #region Consts
    /// <summary>
    /// Folder of the SFX clips loaded by name (PlaySFX(string, ...), the payoff fanfare).
    /// </summary>
    private const string SFX_PATH = "Audio/SFX/";
    private const string PAYOFF_SFX = "Payoff";
    private const string ALL_STARS_PAYOFF_SFX = "PayoffAllStars";
    #endregion Consts

    #region Members
    /// <summary>
    /// A one-shot (or looping) SFX: waiting for its delay, then playing for the clip's length.
    /// </summary>
    private class PlayingSFX
    {
        public AudioClip m_Clip;
        public float m_Delay;
        public float m_TimeLeft;
        public bool m_IsLooping;
        public bool m_HasStarted;
    }

    private enum eLoopPhase
    {
        START,
        LOOP,
        END,
    }

    /// <summary>
    /// A looping SFX under a tag: the start clip once, the loop clip until stopped, the end clip once.
    /// </summary>
    private class LoopingSFX
    {
        public AudioClip m_StartClip;
        public AudioClip m_LoopClip;
        public AudioClip m_EndClip;
        public float m_Volume;
        public eLoopPhase m_Phase;
        public float m_TimeLeft;
    }

    /// <summary>
    /// A VO clip played with a callback at its end.
    /// </summary>
    private class PlayingVO
    {
        public string m_Path;
        public float m_TimeLeft;
        public Action m_OnCompleted;
    }

    private bool m_IsVOEnabled = true;
    private List<PlayingSFX> m_SFX = new List<PlayingSFX>();
    private Dictionary<string, LoopingSFX> m_LoopingSFX = new Dictionary<string, LoopingSFX>();
    private List<PlayingVO> m_VOs = new List<PlayingVO>();
    private string m_MusicName = null;
    private float m_LastRealtime;
    #endregion Members

    #region Singleton Setup
    private static AudioManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named AudioManager and its component, or creates whichever is missing.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("AudioManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("AudioManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<AudioManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<AudioManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton Setup

    #region MonoBehaviour
    void Awake()
    {
        // The player's saved choice decides whether VO plays.
        m_IsVOEnabled = SaveManager.Instance.IsVOSFXOn;
        m_LastRealtime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float deltaTime = now - m_LastRealtime;
        m_LastRealtime = now;

        UpdateSFX(deltaTime);
        UpdateLoopingSFX(deltaTime);
        UpdateVOs(deltaTime);
    }
    #endregion MonoBehaviour

    #region Properties
    public bool IsVOEnabled
    {
        get { return m_IsVOEnabled; }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Turns VO on or off. While off, VO clips are not played but their callbacks still come.
    /// </summary>
    public void EnableVO(bool enable)
    {
        m_IsVOEnabled = enable;
        Debug.Log(enable ? "VO on" : "VO off");
    }

    public void PlaySFX(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }

        PlayingSFX sfx = new PlayingSFX();
        sfx.m_Clip = clip;
        m_SFX.Add(sfx);
        StartSFX(sfx);
    }

    /// <summary>
    /// Plays the SFX clip of that name after delay seconds, looping until StopSFX when loop is set.
    /// </summary>
    public void PlaySFX(string clipName, bool loop, float delay)
    {
        AudioClip clip = Resources.Load(SFX_PATH + clipName, typeof(AudioClip)) as AudioClip;
        if (clip == null)
        {
            return;
        }

        PlayingSFX sfx = new PlayingSFX();
        sfx.m_Clip = clip;
        sfx.m_IsLooping = loop;
        sfx.m_Delay = delay;
        m_SFX.Add(sfx);
        if (delay <= 0f)
        {
            StartSFX(sfx);
        }
    }

    public bool IsSFXPlaying(AudioClip clip)
    {
        foreach (PlayingSFX sfx in m_SFX)
        {
            if (sfx.m_Clip == clip && sfx.m_HasStarted)
            {
                return true;
            }
        }
        return false;
    }

    public void StopSFX(AudioClip clip)
    {
        m_SFX.RemoveAll(sfx => sfx.m_Clip == clip);
    }

    /// <summary>
    /// Loops one clip under a tag until StopLoopingSFX. A tag already looping keeps going unless restart
    /// is set, which starts it over.
    /// </summary>
    public void PlayLoopingSFX(string tag, AudioClip clip, float volume, bool restart)
    {
        if (clip == null || (!restart && IsLoopingSFXPlaying(tag)))
        {
            return;
        }

        LoopingSFX loop = new LoopingSFX();
        loop.m_LoopClip = clip;
        loop.m_Volume = volume;
        m_LoopingSFX[tag] = loop;
        StartLoop(loop);
    }

    /// <summary>
    /// Plays the start clip, then loops the loop clip under the tag until StopLoopingSFX, which plays the
    /// end clip. A tag already looping keeps going.
    /// </summary>
    public void PlayLoopingSFX(string tag, AudioClip startClip, AudioClip loopClip, AudioClip endClip)
    {
        if (IsLoopingSFXPlaying(tag))
        {
            return;
        }

        LoopingSFX loop = new LoopingSFX();
        loop.m_StartClip = startClip;
        loop.m_LoopClip = loopClip;
        loop.m_EndClip = endClip;
        loop.m_Volume = 1f;
        m_LoopingSFX[tag] = loop;

        if (startClip != null)
        {
            loop.m_Phase = eLoopPhase.START;
            loop.m_TimeLeft = startClip.length;
            Debug.Log("SFX: " + startClip.name);
        }
        else
        {
            StartLoop(loop);
        }
    }

    /// <summary>
    /// True while the tag plays its start or loop clip.
    /// </summary>
    public bool IsLoopingSFXPlaying(string tag)
    {
        LoopingSFX loop;
        return tag != null && m_LoopingSFX.TryGetValue(tag, out loop) && loop.m_Phase != eLoopPhase.END;
    }

    /// <summary>
    /// Stops the tag's loop; its end clip plays unless immediate is set.
    /// </summary>
    public void StopLoopingSFX(string tag, bool immediate = false)
    {
        if (!IsLoopingSFXPlaying(tag))
        {
            return;
        }

        LoopingSFX loop = m_LoopingSFX[tag];
        if (!immediate && loop.m_EndClip != null)
        {
            loop.m_Phase = eLoopPhase.END;
            loop.m_TimeLeft = loop.m_EndClip.length;
            Debug.Log("SFX: " + loop.m_EndClip.name);
        }
        else
        {
            m_LoopingSFX.Remove(tag);
        }
    }

    /// <summary>
    /// Drops the tag at once, whatever it is playing, without its end clip.
    /// </summary>
    public void RemoveLoopingSFX(string tag)
    {
        if (tag != null)
        {
            m_LoopingSFX.Remove(tag);
        }
    }

    /// <summary>
    /// Plays the VO clip at a Resources path and calls onCompleted when it ends (after its length). With
    /// VO off the clip is not played and onCompleted comes on the next frame.
    /// </summary>
    public void PlayVOSFXWithCallback(string path, Action onCompleted)
    {
        PlayingVO vo = new PlayingVO();
        vo.m_Path = path;
        vo.m_OnCompleted = onCompleted;

        if (m_IsVOEnabled)
        {
            AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
            vo.m_TimeLeft = (clip != null) ? clip.length : 0f;
            Debug.Log("VO: " + path);
        }
        m_VOs.Add(vo);
    }

    /// <summary>
    /// Plays the payoff fanfare; allStars picks the fanfare of a card whose stars are all done.
    /// </summary>
    public void PlayPayoffSFX(bool allStars)
    {
        PlaySFX(allStars ? ALL_STARS_PAYOFF_SFX : PAYOFF_SFX, false, 0f);
    }

    /// <summary>
    /// Plays the menu music of that name. Unless restart is set, music already playing under that name
    /// goes on.
    /// </summary>
    public void PlayUIMusic(string musicName, bool restart = true)
    {
        if (!restart && m_MusicName == musicName)
        {
            return;
        }

        m_MusicName = musicName;
        Debug.Log("Music: " + musicName);
    }

    /// <summary>
    /// Stops the menu music. There is no mixer, so a fade out ends at once.
    /// </summary>
    public void StopUIMusic(bool fadeOut = true)
    {
        m_MusicName = null;
    }

    /// <summary>
    /// Stops whatever music plays, the menu music included. There is no mixer, so a fade out ends at
    /// once.
    /// </summary>
    public void StopMusic(bool fadeOut = true)
    {
        m_MusicName = null;
    }
    #endregion Public Methods

    #region Private Methods
    private void StartSFX(PlayingSFX sfx)
    {
        sfx.m_HasStarted = true;
        sfx.m_TimeLeft = sfx.m_Clip.length;
        Debug.Log("SFX: " + sfx.m_Clip.name);
    }

    private void StartLoop(LoopingSFX loop)
    {
        loop.m_Phase = eLoopPhase.LOOP;
        if (loop.m_LoopClip != null)
        {
            Debug.Log("SFX loop: " + loop.m_LoopClip.name);
        }
    }

    private void UpdateSFX(float deltaTime)
    {
        for (int i = m_SFX.Count - 1; i >= 0; i--)
        {
            PlayingSFX sfx = m_SFX[i];
            if (!sfx.m_HasStarted)
            {
                sfx.m_Delay -= deltaTime;
                if (sfx.m_Delay <= 0f)
                {
                    StartSFX(sfx);
                }
            }
            else if (!sfx.m_IsLooping)
            {
                sfx.m_TimeLeft -= deltaTime;
                if (sfx.m_TimeLeft <= 0f)
                {
                    m_SFX.RemoveAt(i);
                }
            }
        }
    }

    private void UpdateLoopingSFX(float deltaTime)
    {
        List<string> finished = new List<string>();
        foreach (KeyValuePair<string, LoopingSFX> pair in m_LoopingSFX)
        {
            LoopingSFX loop = pair.Value;
            if (loop.m_Phase == eLoopPhase.LOOP)
            {
                continue;
            }

            loop.m_TimeLeft -= deltaTime;
            if (loop.m_TimeLeft > 0f)
            {
                continue;
            }

            if (loop.m_Phase == eLoopPhase.START && loop.m_LoopClip != null)
            {
                StartLoop(loop);
            }
            else
            {
                finished.Add(pair.Key);
            }
        }

        foreach (string tag in finished)
        {
            m_LoopingSFX.Remove(tag);
        }
    }

    private void UpdateVOs(float deltaTime)
    {
        // Callbacks may play more VO, so the ended ones are taken out before any callback runs.
        List<PlayingVO> ended = new List<PlayingVO>();
        for (int i = m_VOs.Count - 1; i >= 0; i--)
        {
            m_VOs[i].m_TimeLeft -= deltaTime;
            if (m_VOs[i].m_TimeLeft <= 0f)
            {
                ended.Insert(0, m_VOs[i]);
                m_VOs.RemoveAt(i);
            }
        }

        foreach (PlayingVO vo in ended)
        {
            if (vo.m_OnCompleted != null)
            {
                vo.m_OnCompleted();
            }
        }
    }
    #endregion Private Methods
}
