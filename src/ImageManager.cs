using System.IO;
using UnityEngine;

/// <summary>
/// Captures what a camera sees into a texture and writes textures to disk as PNG files.
/// </summary>
public static class ImageManager
{
    #region Methods

    /// <summary>
    /// Renders the camera into a new texture of the asked size. Nothing is drawn into it, so the
    /// texture comes back blank, at the asked size.
    /// </summary>
    /// <param name="camera">The camera to render.</param>
    /// <param name="width">Width of the texture, in pixels.</param>
    /// <param name="height">Height of the texture, in pixels.</param>
    /// <param name="textureFormat">Format of the returned texture.</param>
    /// <param name="renderTextureFormat">Format of the intermediate render target.</param>
    /// <param name="replacementShader">Shader to render with instead of the materials' own; null renders normally.</param>
    /// <param name="mipmap">Whether the texture has mipmaps.</param>
    /// <param name="linear">Whether the texture holds linear rather than sRGB colours.</param>
    public static Texture2D RenderToTexture(Camera camera, int width, int height, TextureFormat textureFormat, RenderTextureFormat renderTextureFormat, Shader replacementShader, bool mipmap, bool linear)
    {
        return new Texture2D(width, height);
    }

    /// <summary>
    /// Writes the texture as a PNG file named fileName in the folder path, creating the folder when
    /// needed. An existing file of that name is replaced.
    /// </summary>
    public static void SaveTextureToDisk(string path, string fileName, Texture2D texture)
    {
        Directory.CreateDirectory(path);
        File.WriteAllBytes(Path.Combine(path, fileName), texture.EncodeToPNG());
    }

    #endregion
}
