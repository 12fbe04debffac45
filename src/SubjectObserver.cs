using System;
using UnityEngine;

public class SubjectObserver : Subject
{
    protected virtual void Start() { }
    public virtual void OnNotify(ISubject subject, object args) { }
}
