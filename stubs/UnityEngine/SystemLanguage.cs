// Part of the Unity engine stand-in: SystemLanguage (the device languages the game tells apart).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        French,
        Unknown
    }
}
