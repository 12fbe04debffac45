// Part of the Unity engine stand-in: TextAsset (a data file from the Resources folder).
namespace UnityEngine
{
    /// <summary>
    /// A data file from the Resources folder.
    /// </summary>
    public sealed partial class TextAsset : Object
    {
        private readonly string m_Text;

        /// <summary>
        /// A text asset holding that text.
        /// </summary>
        public TextAsset(string text)
        {
            m_Text = text;
        }

        public string text
        {
            get { return m_Text; }
        }
    }
}
