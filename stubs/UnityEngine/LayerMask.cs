// Part of the Unity engine stand-in: LayerMask (layer names).
namespace UnityEngine
{
    /// <summary>
    /// Layers by name: Unity's built-in ones and the game's "GUI" layer.
    /// </summary>
    public partial struct LayerMask
    {
        private static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "GUI" };

        /// <summary>
        /// The layer's number, or -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(s_Layers, layerName);
        }
    }
}
