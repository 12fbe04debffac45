// Part of the Unity engine stand-in: the pixel format of a texture.
namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
    }
}
