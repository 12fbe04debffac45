using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Singleton keeping the player's progress between launches: first launch, first recipe
/// finished, number of playthroughs, voice-over and sound effects on, and the special orders
/// completed. Purchases are kept by the store, not here. The values live in a file under
/// Application.persistentDataPath ("key=value" lines), read when the manager is created and
/// written by Save() and by every setter.
/// </summary>
public class SaveManager : MonoBehaviour
{
    #region Consts
    private const string SAVE_FILE_NAME = "SaveData.txt";
    private const string KEY_FIRST_TIME_LAUNCH = "IsFirstTimeLaunch";
    private const string KEY_FINISHED_FIRST_RECIPE = "HasFinishedFirstRecipe";
    private const string KEY_NUMBER_OF_PLAYTHROUGHS = "NumberOfPlaythroughs";
    private const string KEY_VO_SFX_ON = "IsVOSFXOn";
    private const string KEY_COMPLETED_SPECIAL_ORDERS = "CompletedSpecialOrders";
    private const char LIST_SEPARATOR = ',';
    #endregion Consts

    #region Members
    private bool m_IsFirstTimeLaunch = true;
    private bool m_HasFinishedFirstRecipe = false;
    private int m_NumberOfPlaythroughs = 0;
    private bool m_IsVOSFXOn = true;
    private List<string> m_CompletedSpecialOrders = new List<string>();
    #endregion Members

    #region Singleton Setup
    private static SaveManager m_Instance = null;
    public static bool IsInstanceNull
    {
        get
        {
            return m_Instance == null;
        }
    }

    /// <summary>
    /// Reuses a GameObject named SaveManager and its component, or creates whichever is missing;
    /// a new manager reads the save file.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject sceneRoot = GameObject.Find("SaveManager");
                if (sceneRoot == null)
                {
                    sceneRoot = new GameObject("SaveManager");
                }
                else
                {
                    m_Instance = sceneRoot.GetComponent<SaveManager>();
                }

                if (m_Instance == null)
                {
                    m_Instance = sceneRoot.AddComponent<SaveManager>();
                }
            }

            return m_Instance;
        }
    }
    #endregion Singleton

    #region MonoBehaviour
    void Awake()
    {
        Load();
    }

    void OnDestroy()
    {
        m_Instance = null;
    }
    #endregion MonoBehaviour

    #region Properties
    /// <summary>
    /// True until the main menu has been shown once.
    /// </summary>
    public bool IsFirstTimeLaunch
    {
        get { return m_IsFirstTimeLaunch; }
        set { m_IsFirstTimeLaunch = value; Save(); }
    }

    public bool HasFinishedFirstRecepie
    {
        get { return m_HasFinishedFirstRecipe; }
        set { m_HasFinishedFirstRecipe = value; Save(); }
    }

    /// <summary>
    /// Recipes played through to the end and back to the menu.
    /// </summary>
    public int NumberOfPlaythroughs
    {
        get { return m_NumberOfPlaythroughs; }
        set { m_NumberOfPlaythroughs = value; Save(); }
    }

    /// <summary>
    /// Voice-over and sound effects on; true on a first launch.
    /// </summary>
    public bool IsVOSFXOn
    {
        get { return m_IsVOSFXOn; }
        set { m_IsVOSFXOn = value; Save(); }
    }
    #endregion Properties

    #region Public Methods
    public bool IsSpecialOrderCompleted(string orderName)
    {
        return m_CompletedSpecialOrders.Contains(orderName);
    }

    /// <summary>
    /// Marks a special order as completed or not, and saves.
    /// </summary>
    public void SetSpecialOrderCompleted(string orderName, bool isCompleted)
    {
        if (isCompleted && !m_CompletedSpecialOrders.Contains(orderName))
        {
            m_CompletedSpecialOrders.Add(orderName);
        }
        else if (!isCompleted)
        {
            m_CompletedSpecialOrders.Remove(orderName);
        }
        Save();
    }

    /// <summary>
    /// Writes every value to the save file.
    /// </summary>
    public void Save()
    {
        List<string> lines = new List<string>();
        lines.Add(KEY_FIRST_TIME_LAUNCH + "=" + m_IsFirstTimeLaunch);
        lines.Add(KEY_FINISHED_FIRST_RECIPE + "=" + m_HasFinishedFirstRecipe);
        lines.Add(KEY_NUMBER_OF_PLAYTHROUGHS + "=" + m_NumberOfPlaythroughs.ToString(CultureInfo.InvariantCulture));
        lines.Add(KEY_VO_SFX_ON + "=" + m_IsVOSFXOn);
        lines.Add(KEY_COMPLETED_SPECIAL_ORDERS + "=" + string.Join(LIST_SEPARATOR.ToString(), m_CompletedSpecialOrders.ToArray()));

        string path = SaveFilePath;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, lines.ToArray());
    }
    #endregion Public Methods

    #region Private Methods
    private static string SaveFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME); }
    }

    /// <summary>
    /// Reads the save file; without one (a first launch) every value keeps its default. A value
    /// that doesn't read keeps its default too.
    /// </summary>
    private void Load()
    {
        string path = SaveFilePath;
        if (!File.Exists(path))
        {
            return;
        }

        foreach (string line in File.ReadAllLines(path))
        {
            int separator = line.IndexOf('=');
            if (separator <= 0)
            {
                continue;
            }

            string key = line.Substring(0, separator).Trim();
            string value = line.Substring(separator + 1).Trim();
            switch (key)
            {
                case KEY_FIRST_TIME_LAUNCH:
                    m_IsFirstTimeLaunch = ReadBool(value, m_IsFirstTimeLaunch);
                    break;
                case KEY_FINISHED_FIRST_RECIPE:
                    m_HasFinishedFirstRecipe = ReadBool(value, m_HasFinishedFirstRecipe);
                    break;
                case KEY_NUMBER_OF_PLAYTHROUGHS:
                    int playthroughs;
                    if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out playthroughs))
                    {
                        m_NumberOfPlaythroughs = playthroughs;
                    }
                    break;
                case KEY_VO_SFX_ON:
                    m_IsVOSFXOn = ReadBool(value, m_IsVOSFXOn);
                    break;
                case KEY_COMPLETED_SPECIAL_ORDERS:
                    m_CompletedSpecialOrders = new List<string>(value.Split(new char[] { LIST_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries));
                    break;
            }
        }
    }

    private static bool ReadBool(string text, bool defaultValue)
    {
        bool value;
        return bool.TryParse(text, out value) ? value : defaultValue;
    }
    #endregion Private Methods
}
