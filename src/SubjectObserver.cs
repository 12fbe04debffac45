using UnityEngine;

/// <summary>
/// A subject that also listens to other subjects: it gets OnNotify from every subject it is
/// registered on.
/// </summary>
public class SubjectObserver : Subject
{
    protected virtual void Start()
    {
    }

    /// <summary>
    /// Called by a subject this observer is registered on. Empty here; subclasses pick the
    /// subjects and arguments they handle.
    /// </summary>
    public virtual void OnNotify(ISubject subject, object args)
    {
    }
}
