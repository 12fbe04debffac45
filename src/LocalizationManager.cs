using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton giving the game's texts in the current language. Each language's strings are a
/// data file Resources/Localization/&lt;LANGUAGE&gt; of "KEY=text" lines ('#' starts a comment
/// line, "\n" in a text is a line break).
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    #region Consts
    public const string DEFAULT_LANGUAGE = "EN";
    private const string STRINGS_PATH = "Localization/";
    #endregion Consts

    #region Members
    private string m_Language = Application.systemLanguage == SystemLanguage.French ? "FR" : DEFAULT_LANGUAGE;
    private Dictionary<string, string> m_Strings = new Dictionary<string, string>();
    #endregion Members

    #region Singleton Setup
    private static LocalizationManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named LocalizationManager and its component, or creates whichever is
    /// missing.
    /// </summary>
    public static LocalizationManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("LocalizationManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("LocalizationManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<LocalizationManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<LocalizationManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour
    void Awake()
    {
        LoadStrings();
    }

    void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion MonoBehaviour

    #region Public Methods
    /// <summary>
    /// The current language ("EN" or "FR"); FR on a French device, else EN, unless set. Setting another
    /// language loads its strings.
    /// </summary>
    public string Language
    {
        get
        {
            return m_Language;
        }
        set
        {
            if (m_Language != value)
            {
                m_Language = value;
                LoadStrings();
            }
        }
    }

    /// <summary>
    /// The text of the key in the current language. A key without text gives the key itself and
    /// a warning.
    /// </summary>
    public string GetLocalizedString(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }

        string text;
        if (m_Strings.TryGetValue(key, out text))
        {
            return text;
        }

        Debug.LogWarning("Missing localized string " + key + " (" + m_Language + ")");
        return key;
    }
    #endregion Public Methods

    #region Private Methods
    private void LoadStrings()
    {
        m_Strings.Clear();

        TextAsset asset = Resources.Load(STRINGS_PATH + m_Language) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("No strings for the language " + m_Language);
            return;
        }

        foreach (string rawLine in asset.text.Split('\n'))
        {
            string line = rawLine.TrimEnd('\r');
            int separator = line.IndexOf('=');
            if (line.TrimStart().StartsWith("#") || separator <= 0)
            {
                continue;
            }

            string key = line.Substring(0, separator).Trim();
            m_Strings[key] = line.Substring(separator + 1).Replace("\\n", "\n");
        }
    }
    #endregion Private Methods
}
