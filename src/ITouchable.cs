using System;
using UnityEngine;

/// Members inferred from TouchableObject's public virtual trio (never called through the interface).
public interface ITouchable
{
    bool OnTouchBegan(TouchEvent evt);
    void OnTouchMoved(TouchEvent evt);
    void OnTouchEnded(TouchEvent evt);
}
