using UnityEngine;

/// <summary>
/// Hint shown beside a tool until the player uses it (the mixing tool's stirring hint): starting it
/// shows the hint object and plays its animation, stopping it hides the hint again.
/// </summary>
public class HintAnimationOld : MonoBehaviour
{
    #region Members

    protected bool m_IsPlaying;

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// The hint stays hidden until a tool starts it.
    /// </summary>
    protected virtual void Awake()
    {
        if (!m_IsPlaying)
        {
            gameObject.SetActive(false);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Shows the hint and plays its animation from the start. Starting a hint that already plays
    /// changes nothing.
    /// </summary>
    public void StartAnimation()
    {
        if (m_IsPlaying)
        {
            return;
        }

        m_IsPlaying = true;
        gameObject.SetActive(true);

        Animation hintAnimation = GetComponent<Animation>();
        if (hintAnimation != null)
        {
            hintAnimation.Play();
        }

        Debug.Log("Hint shown: " + name);
    }

    /// <summary>
    /// Stops the animation and hides the hint.
    /// </summary>
    public void StopAnimation()
    {
        if (!m_IsPlaying)
        {
            return;
        }

        m_IsPlaying = false;

        Animation hintAnimation = GetComponent<Animation>();
        if (hintAnimation != null)
        {
            hintAnimation.Stop();
        }

        gameObject.SetActive(false);

        Debug.Log("Hint hidden: " + name);
    }

    #endregion
}
