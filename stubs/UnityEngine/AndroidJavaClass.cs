// Part of the Unity engine stand-in: AndroidJavaClass (a Java class, for its static members).
namespace UnityEngine
{
    /// <summary>
    /// A Java class, for its static members.
    /// </summary>
    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
