// Engine members needed by branch items3 (gallery read back from disk); the engine work gives them bodies.
using System;

namespace UnityEngine
{
    public sealed partial class Texture2D
    {
        /// Loads PNG or JPG image bytes into the texture, resizing it to the image's size.
        public bool LoadImage(byte[] data) { throw new NotImplementedException(); }
    }
}
