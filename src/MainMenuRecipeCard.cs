using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A dessert's card in the main menu, with a star for each special order completed with that dessert.
/// The card keeps its earned stars in a file of its own: when a menu opens after an order of its
/// dessert was completed (RecipeManager.NewlyCompletedSpecialOrder), the order's star is added. Earned
/// stars are shown (m_Stars[i] active); ShowLastStarAnimation pops the newest one in.
/// </summary>
public class MainMenuRecipeCard : MonoBehaviour
{
    #region Consts
    /// <summary>
    /// Under Application.persistentDataPath; one "RECIPE_ID|OrderName" line per earned star.
    /// </summary>
    private const string STARS_FILE_NAME = "RecipeCardStars.txt";
    private const char SEPARATOR = '|';
    private const float STAR_ANIMATION_DURATION = 0.5f;
    #endregion Consts

    #region Members
    /// <summary>
    /// The dessert of this card, named as special orders name their recipe (CAKE_POPS, ...).
    /// </summary>
    public string m_RecipeId;
    /// <summary>
    /// One star per order the dessert offers, in the order they are earned.
    /// </summary>
    public List<GameObject> m_Stars = new List<GameObject>();
    #endregion Members

    #region MonoBehaviour
    void Start()
    {
        int starsCompleted = NbStarsCompleted;
        for (int i = 0; i < m_Stars.Count; i++)
        {
            if (m_Stars[i] != null)
            {
                m_Stars[i].SetActive(i < starsCompleted);
            }
        }
    }
    #endregion MonoBehaviour

    #region Properties
    /// <summary>
    /// Stars earned with this dessert, at most one per star slot.
    /// </summary>
    public int NbStarsCompleted
    {
        get
        {
            RecordNewlyCompletedOrder();
            return Mathf.Min(ReadEarnedOrders().Count, m_Stars.Count);
        }
    }
    #endregion Properties

    #region Public Methods
    /// <summary>
    /// Pops the newest earned star in, then calls onCompleted.
    /// </summary>
    public void ShowLastStarAnimation(Action onCompleted)
    {
        int index = NbStarsCompleted - 1;
        if (index < 0 || m_Stars[index] == null)
        {
            if (onCompleted != null)
            {
                onCompleted();
            }
            return;
        }

        GameObject star = m_Stars[index];
        star.SetActive(true);
        Vector3 scale = star.transform.localScale;
        star.transform.localScale = Vector3.zero;
        Debug.Log("Star earned: " + m_RecipeId + " " + (index + 1) + "/" + m_Stars.Count);

        InterpolationAnimation animation = InterpolationAnimation.InterpolateObject(star, star.transform.position, star.transform.eulerAngles, scale, STAR_ANIMATION_DURATION, InterpolationAnimation.EaseInOutType.Quad, delegate(GameObject animated)
        {
            if (onCompleted != null)
            {
                onCompleted();
            }
        });
        animation._IsLocal = false;
        animation.StartAnimation();
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Adds the star of the order just completed, when it is this card's dessert's and not yet kept.
    /// </summary>
    private void RecordNewlyCompletedOrder()
    {
        SpecialOrder order = RecipeManager.Instance.NewlyCompletedSpecialOrder;
        if (order == null || order.Recipe.ToString() != m_RecipeId)
        {
            return;
        }

        List<string> earned = ReadEarnedOrders();
        if (!earned.Contains(order.OrderName))
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(StarsFilePath(), m_RecipeId + SEPARATOR + order.OrderName + "\n");
        }
    }

    /// <summary>
    /// Names of the orders whose stars this card's dessert has earned.
    /// </summary>
    private List<string> ReadEarnedOrders()
    {
        List<string> earned = new List<string>();
        string path = StarsFilePath();
        if (!File.Exists(path))
        {
            return earned;
        }

        foreach (string line in File.ReadAllLines(path))
        {
            string[] parts = line.Split(SEPARATOR);
            if (parts.Length == 2 && parts[0] == m_RecipeId && !earned.Contains(parts[1]))
            {
                earned.Add(parts[1]);
            }
        }
        return earned;
    }

    private string StarsFilePath()
    {
        return Path.Combine(Application.persistentDataPath, STARS_FILE_NAME);
    }
    #endregion Private Methods
}
