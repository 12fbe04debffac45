using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pours a bowl into another one. Once initialised with its anchor and the bowl to pour into, and
/// enabled, the transfer sequence moves the bowl above the other one, tilts it and pours
/// TransferPercentage of its content: its mixture goes down by that share while the observers hear
/// the progress (0 to 1) each frame. Then the content is given to the other bowl, the bowl goes back
/// upright to its anchor, the transfer is completed and the observers hear it once more.
/// </summary>
public class BowlTransferController : Subject
{
    #region Public variables
    /// <summary>
    /// Offset from the scene anchor where the bowl is shown.
    /// </summary>
    public Vector3 m_BowlTransferOffset;
    public DynamicLiquidMixture m_MixtureController;

    /// <summary>
    /// Where the bowl pours from, relative to the bowl it pours into.
    /// </summary>
    public Vector3 m_PouringOffset = new Vector3(-150f, 200f, 0f);

    /// <summary>
    /// Tilt (degrees around z) while pouring.
    /// </summary>
    public float m_PouringAngle = -60f;
    public float m_MoveDuration = 0.5f;
    public float m_PouringDuration = 2f;
    public AudioClip m_PouringSFX;
    #endregion

    #region Private variables
    private Transform m_Anchor;
    private Bowl m_BowlTo;
    private bool m_IsEnabled;
    private bool m_IsTransferring;
    private bool m_IsTransferCompleted;
    private float m_TransferPercentage = 1f;
    #endregion

    #region Accessors
    public bool IsTransferCompleted
    {
        get { return m_IsTransferCompleted; }
    }

    /// <summary>
    /// Share of the content poured, from 0 to 1.
    /// </summary>
    public float TransferPercentage
    {
        set { m_TransferPercentage = value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Sets the bowl's anchor and the bowl it pours into (null for a bowl that only receives).
    /// </summary>
    public void InitBowlTransfer(Transform anchor, Bowl bowlTo)
    {
        m_Anchor = anchor;
        m_BowlTo = bowlTo;
        m_IsTransferCompleted = false;
    }

    /// <summary>
    /// Allows or forbids starting the transfer.
    /// </summary>
    public void EnableBowlTransfer(bool enable)
    {
        m_IsEnabled = enable;
    }

    /// <summary>
    /// Starts pouring into the other bowl, when enabled and not already pouring or done.
    /// </summary>
    public void StartTransferSequence()
    {
        if (!m_IsEnabled || m_IsTransferring || m_IsTransferCompleted || m_BowlTo == null)
        {
            return;
        }

        m_IsTransferring = true;
        StartCoroutine(TransferSequence());
    }

    /// <summary>
    /// Puts the bowl back upright at its anchor, full and not transferred, and undoes the transfer's
    /// content: a bowl that pours gets the given ingredients back, a bowl that receives loses them.
    /// The given lists are emptied once applied.
    /// </summary>
    public void ResetBowl(Transform anchor, Dictionary<string, float> ingredients, Dictionary<string, float> foodColoring)
    {
        StopAllCoroutines();
        m_IsTransferring = false;
        m_IsTransferCompleted = false;
        m_Anchor = anchor;

        transform.position = anchor.position + m_BowlTransferOffset;
        transform.localEulerAngles = Vector3.zero;

        if (m_MixtureController != null)
        {
            m_MixtureController.SetMixtureRatio(1f);
        }

        Bowl bowl = GetComponent<Bowl>();
        float sign = m_BowlTo != null ? 1f : -1f;
        foreach (Dictionary<string, float> content in new Dictionary<string, float>[] { ingredients, foodColoring })
        {
            if (content != null)
            {
                foreach (KeyValuePair<string, float> ingredient in content)
                {
                    bowl.AddIngredient(ingredient.Key, sign * ingredient.Value, true);
                }
                content.Clear();
            }
        }
    }
    #endregion

    #region Private methods
    private IEnumerator TransferSequence()
    {
        Vector3 homePosition = m_Anchor.position + m_BowlTransferOffset;
        Vector3 pouringPosition = m_BowlTo.transform.position + m_PouringOffset;

        // Above the other bowl, tilting to pour.
        foreach (object step in Move(homePosition, pouringPosition, 0f, m_PouringAngle))
        {
            yield return step;
        }

        if (m_PouringSFX != null)
        {
            AudioManager.Instance.PlaySFX(m_PouringSFX);
        }

        float startRatio = m_MixtureController != null ? m_MixtureController.CurrentMixtureRatio : 1f;
        float endRatio = startRatio * (1f - Mathf.Clamp01(m_TransferPercentage));
        for (float elapsed = 0f; elapsed < m_PouringDuration; )
        {
            yield return null;
            if (PauseManager.Instance.IsPaused)
            {
                continue;
            }

            elapsed += Time.deltaTime;
            float progress = Mathf.Clamp01(elapsed / m_PouringDuration);
            if (m_MixtureController != null)
            {
                m_MixtureController.SetMixtureRatio(Mathf.Lerp(startRatio, endRatio, progress));
            }
            NotifyObservers(progress);
        }

        // The stream stops once the level no longer goes down.
        if (m_MixtureController != null)
        {
            m_MixtureController.SetMixtureRatio(endRatio);
        }
        m_BowlTo.CopyContentFrom(GetComponent<Bowl>());

        // Back upright to the anchor.
        foreach (object step in Move(pouringPosition, homePosition, m_PouringAngle, 0f))
        {
            yield return step;
        }

        m_IsTransferring = false;
        m_IsTransferCompleted = true;
        NotifyObservers(1f);
    }

    /// <summary>
    /// Moves and turns the bowl in m_MoveDuration, one step a frame.
    /// </summary>
    private IEnumerable Move(Vector3 from, Vector3 to, float fromAngle, float toAngle)
    {
        for (float elapsed = 0f; elapsed < m_MoveDuration; )
        {
            yield return null;
            if (PauseManager.Instance.IsPaused)
            {
                continue;
            }

            elapsed += Time.deltaTime;
            float progress = Mathf.Clamp01(elapsed / m_MoveDuration);
            transform.position = Vector3.Lerp(from, to, progress);
            transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Lerp(fromAngle, toAngle, progress));
        }
        transform.position = to;
        transform.localEulerAngles = new Vector3(0f, 0f, toAngle);
    }
    #endregion
}
