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
            set
            {
                m_Text = value;
                // The drawn width follows the text, as with a font: a glyph half as wide as the line is high.
                Renderer drawn = GetComponent<Renderer>();
                if (drawn != null && value != null)
                {
                    drawn.size = new Vector3(value.Length * drawn.size.y / 2f, drawn.size.y, drawn.size.z);
                }
            }
        }
    }
}
