using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a list of observers and sends each of them OnNotify(this, args). Observers may register
/// or unregister while a notification is being sent; a destroyed subject drops all its observers.
/// </summary>
public class Subject : MonoBehaviour, ISubject
{
    #region Members
    private List<SubjectObserver> m_Observers = new List<SubjectObserver>();
    #endregion

    #region Observers
    /// <summary>
    /// Adds an observer. Registering the same observer twice keeps a single entry, so it is
    /// notified once.
    /// </summary>
    public void RegisterObserver(SubjectObserver observer)
    {
        if (observer != null && !m_Observers.Contains(observer))
        {
            m_Observers.Add(observer);
        }
    }

    public void UnregisterObserver(SubjectObserver observer)
    {
        m_Observers.Remove(observer);
    }

    /// <summary>
    /// Sends args to every observer in registration order. The list is copied first: an observer
    /// added during the notification waits for the next one, and an observer removed by an earlier
    /// one is skipped. Destroyed observers are dropped.
    /// </summary>
    protected void NotifyObservers(object args)
    {
        if (m_Observers.Count == 0)
        {
            return;
        }

        SubjectObserver[] observers = m_Observers.ToArray();
        foreach (SubjectObserver observer in observers)
        {
            if (!m_Observers.Contains(observer))
            {
                continue;
            }

            if (observer == null)
            {
                m_Observers.Remove(observer);
                continue;
            }

            observer.OnNotify(this, args);
        }
    }
    #endregion

    #region MonoBehaviour
    protected virtual void OnDestroy()
    {
        m_Observers.Clear();
    }
    #endregion
}
