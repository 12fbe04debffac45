// Part of the Unity engine stand-in: MeshRenderer, a Renderer.
namespace UnityEngine
{
    /// <summary>
    /// A renderer drawing a mesh; all it does is a Renderer's.
    /// </summary>
    public partial class MeshRenderer : Renderer
    {
    }
}
