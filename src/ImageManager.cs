using System;
using System.Collections.Generic;
using UnityEngine;

public static class ImageManager
{
    /// 6th argument is only ever null; its type is unknown.
    public static Texture2D RenderToTexture(Camera camera, int width, int height, TextureFormat textureFormat, RenderTextureFormat renderTextureFormat, object unknownNullArg, bool flag1, bool flag2) { throw new NotImplementedException(); }
    public static void SaveTextureToDisk(string path, string fileName, Texture2D texture) { }
}
