// Part of the Unity engine stand-in: Material (a shader and named colours, floats and textures).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader with named properties. A property is known (HasProperty) once set; an unset colour
    /// reads white, an unset float 0, an unset texture null.
    /// </summary>
    public partial class Material : Object
    {
        #region Members
        private Shader m_Shader;
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        #endregion Members

        #region Construction
        internal Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        /// <summary>
        /// A copy of the source material's shader and properties.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        internal override Object CloneAsset()
        {
            return new Material(this);
        }
        #endregion Construction

        #region Properties
        /// <summary>
        /// The "_Color" colour.
        /// </summary>
        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        /// <summary>
        /// The "_MainTex" texture.
        /// </summary>
        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }
        #endregion Properties

        #region Named properties
        public void SetColor(string propertyName, Color color)
        {
            m_Colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            Color color;
            return m_Colors.TryGetValue(propertyName, out color) ? color : Color.white;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return m_Floats.TryGetValue(propertyName, out value) ? value : 0f;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            m_Textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            Texture texture;
            return m_Textures.TryGetValue(propertyName, out texture) ? texture : null;
        }

        /// <summary>
        /// True for a property set on this material.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_Colors.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
        }
        #endregion Named properties
    }
}
