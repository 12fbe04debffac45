// Part of the Unity engine stand-in: Shader (one per name).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader, known by its name only.
    /// </summary>
    public sealed partial class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        /// <summary>
        /// The shader of that name (the same object for the same name).
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }
}
