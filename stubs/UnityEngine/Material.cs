using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Material : Object
    {
        public Color color { get { throw new NotImplementedException(); } set { } }
        public Texture mainTexture { get { throw new NotImplementedException(); } set { } }
        public Shader shader { get { throw new NotImplementedException(); } set { } }
        public void SetColor(string propertyName, Color color) { }
        public Color GetColor(string propertyName) { throw new NotImplementedException(); }
        public void SetFloat(string propertyName, float value) { }
        public float GetFloat(string propertyName) { throw new NotImplementedException(); }
        public void SetTexture(string propertyName, Texture texture) { }
        public Texture GetTexture(string propertyName) { throw new NotImplementedException(); }
        public bool HasProperty(string propertyName) { throw new NotImplementedException(); }
    }
}
