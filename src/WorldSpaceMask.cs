using UnityEngine;

/// <summary>
/// Masks this object's renderer with a texture fixed in world space over the area of m_MaskArea (the
/// blender jar), so what moves inside shows only where the mask allows. While enabled it keeps the
/// material's _MaskTex and the mask's world rectangle (_MaskMinX, _MaskMinY, _MaskMaxX, _MaskMaxY) up
/// to date; the smoothie transfer switches it off with the clip shader and back on with the mask
/// shader.
/// </summary>
public class WorldSpaceMask : MonoBehaviour
{
    #region Public variables
    public Texture2D m_MaskTexture;

    /// <summary>
    /// The renderer whose world bounds the mask texture covers.
    /// </summary>
    public Renderer m_MaskArea;
    #endregion

    #region MonoBehaviour
    private void Update()
    {
        Material material = renderer.material;
        Bounds area = m_MaskArea.bounds;
        material.SetTexture("_MaskTex", m_MaskTexture);
        material.SetFloat("_MaskMinX", area.min.x);
        material.SetFloat("_MaskMinY", area.min.y);
        material.SetFloat("_MaskMaxX", area.max.x);
        material.SetFloat("_MaskMaxY", area.max.y);
    }
    #endregion
}
