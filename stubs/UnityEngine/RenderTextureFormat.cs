// Part of the Unity engine stand-in: the pixel format of a render texture.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        Default = 7,
    }
}
