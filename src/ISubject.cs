using System;
using UnityEngine;

/// Marker interface passed to OnNotify; implemented by Subject.
public interface ISubject
{
}
