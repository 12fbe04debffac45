// Engine members the items2 work (painting canvases) needs beyond the declared stand-in.
using System;

namespace UnityEngine
{
    public sealed partial class Texture2D
    {
        /// <summary>
        /// Sets the colour of one pixel (x from the left, y from the bottom), as Unity does.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { throw new NotImplementedException(); }

        /// <summary>
        /// The colour of one pixel (x from the left, y from the bottom).
        /// </summary>
        public Color GetPixel(int x, int y) { throw new NotImplementedException(); }

        /// <summary>
        /// Uploads the pixels set since the last call (nothing to upload in the stand-in).
        /// </summary>
        public void Apply() { throw new NotImplementedException(); }
    }
}
