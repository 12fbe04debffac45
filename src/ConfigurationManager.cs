/*
 * Reads the tuning file once, when the component wakes, into a dictionary of trimmed string pairs,
 * and turns each lookup into an int or a float, falling back to the caller's default. Instance
 * finds or builds the GameObject and component, and Unity runs Awake as AddComponent adds it, so
 * the values are ready before Instance returns. OnDestroy clears the static reference, so the next
 * Instance call builds a fresh manager and reloads the file.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Singleton giving the game's tuning values, read from the data file
/// Resources/Data/Configuration of "key=value" lines ('#' starts a comment line). A key the file
/// lacks, or a value that doesn't read as the asked type, gives the caller's default.
/// </summary>
public class ConfigurationManager : MonoBehaviour
{
    #region Consts
    private const string CONFIGURATION_PATH = "Data/Configuration";
    #endregion Consts

    #region Members
    /// <summary>
    /// A key written twice in the file keeps its last value.
    /// </summary>
    private Dictionary<string, string> m_Values = new Dictionary<string, string>();
    #endregion Members

    #region Singleton Setup
    private static ConfigurationManager m_Instance = null;
    /// <summary>
    /// Lets callers check for a manager without creating one, as reading Instance would.
    /// </summary>
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named ConfigurationManager and its component, or creates whichever is
    /// missing.
    /// </summary>
    public static ConfigurationManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("ConfigurationManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("ConfigurationManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<ConfigurationManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<ConfigurationManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour
    void Awake()
    {
        LoadValues();
    }

    void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion MonoBehaviour

    #region Public Methods
    public int GetIntValue(string key, int defaultValue)
    {
        string text;
        int value;
        // The invariant culture reads the same text on every device locale; "42" gives 42, while
        // "4.2" or an empty value fails and gives the default.
        if (m_Values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public float GetFloatValue(string key, float defaultValue)
    {
        string text;
        float value;
        // With the invariant culture "0.75" reads as 0.75 on every locale, while "0,75" fails and
        // gives the default.
        if (m_Values.TryGetValue(key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }
    #endregion Public Methods

    #region Private Methods
    private void LoadValues()
    {
        m_Values.Clear();

        TextAsset asset = Resources.Load(CONFIGURATION_PATH) as TextAsset;
        if (asset == null)
        {
            Debug.LogWarning("No configuration file; every value takes its default");
            return;
        }

        // Trimming each piece also drops the '\r' that Windows line endings leave after the split.
        foreach (string rawLine in asset.text.Split('\n'))
        {
            string line = rawLine.Trim();
            int separator = line.IndexOf('=');
            // A separator at index 0 means an empty key, so that line is skipped like one with no
            // '='.
            if (line.StartsWith("#") || separator <= 0)
            {
                continue;
            }

            // Only the first '=' splits the line: "a = b=c" gives key "a" and value "b=c".
            m_Values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
        }
    }
    #endregion Private Methods
}
