// Part of the Unity engine stand-in: AndroidJavaObject (a Java object on Android; here calls are logged and answer default values).
namespace UnityEngine
{
    /// <summary>
    /// A Java object. There is no Java here: a call is logged and answers the default value (a Java
    /// object answer is a new stand-in object, so calls can go on).
    /// </summary>
    public partial class AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
            return Answer<ReturnType>(m_ClassName + "." + methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Answer<FieldType>(m_ClassName + "." + fieldName);
        }

        private static T Answer<T>(string className)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
        }
    }
}
