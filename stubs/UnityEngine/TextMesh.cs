// Part of the Unity engine stand-in: TextMesh (a text shown in the scene).
namespace UnityEngine
{
    /// <summary>
    /// A text drawn in the scene.
    /// </summary>
    public sealed partial class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
