using UnityEngine;

/// <summary>
/// A part of a view (title, menu strip, decoration) that leaves the screen on its own when its
/// view starts closing.
/// </summary>
public class ViewComponent : MonoBehaviour
{
    /// <summary>
    /// Switches the part off. Further calls do nothing, so a view and its subclass may both ask.
    /// </summary>
    public void StartClosingSequence()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
