// Part of the Unity engine stand-in: whether SendMessage logs an error when no component has the method.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}
