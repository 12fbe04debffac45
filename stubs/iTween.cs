using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInOutQuad,
    }

    public static void MoveTo(GameObject target, Hashtable args) { }
    public static void ScaleTo(GameObject target, Hashtable args) { }
    public static void RotateTo(GameObject target, Hashtable args) { }
    public static void PunchScale(GameObject target, Hashtable args) { }
    public static void Stop(GameObject target) { }
}
