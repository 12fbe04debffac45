using System;
using System.Collections.Generic;
using UnityEngine;

public class InterpolationAnimation : MonoBehaviour
{
    public enum EaseInOutType
    {
        Quad,
    }

    public bool _IsLocal;
    public Action<GameObject> m_InterpolationCompleteDelegate;

    public static InterpolationAnimation InterpolateObject(GameObject target, Vector3 position, Vector3 eulerAngles, Vector3 scale, float duration, EaseInOutType easeType, Action<GameObject> onComplete) { throw new NotImplementedException(); }
    public void StartAnimation() { }
    public void StopAnimation(bool flag) { }
}
