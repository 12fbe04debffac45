using System;
using UnityEngine;

public class Subject : MonoBehaviour, ISubject
{
    /// Parameter type is never written in the files. Every argument passed is a SubjectObserver
    /// (views, recipe items, canvases); comments mention an "IObserver" interface, probably the real type.
    public void RegisterObserver(SubjectObserver observer) { }
    public void UnregisterObserver(SubjectObserver observer) { }
    protected void NotifyObservers(object args) { }
    protected virtual void OnDestroy() { }
}
