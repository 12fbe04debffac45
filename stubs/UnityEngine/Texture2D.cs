// Part of the Unity engine stand-in: Texture2D (pixels, encoded as a real PNG).
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// A texture of pixels; a new one is blank (transparent).
    /// </summary>
    public sealed partial class Texture2D : Texture
    {
        #region Members
        private static uint[] s_CrcTable;
        private Color[] m_Pixels;
        #endregion Members

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.m_Pixels = (Color[])m_Pixels.Clone();
            return copy;
        }

        /// <summary>
        /// Sets the colour of one pixel (x from the left, y from the bottom).
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates are not checked here: an x past the width lands in the next row, and
            // anything outside the array throws. Unity instead clamps or repeats out-of-range
            // coordinates according to the texture's wrap mode.
            m_Pixels[y * m_Width + x] = color;
        }

        /// <summary>
        /// The colour of one pixel (x from the left, y from the bottom).
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            // As in SetPixel, out-of-range coordinates are not clamped or repeated by wrap mode as
            // in Unity: they read from another row or throw.
            return m_Pixels[y * m_Width + x];
        }

        /// <summary>
        /// Uploads the pixels set since the last call: the stand-in draws nothing, so there is nothing to upload.
        /// </summary>
        public void Apply()
        {
        }

        #region PNG
        /// <summary>
        /// A real PNG file (8-bit RGBA) of the texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            MemoryStream header = new MemoryStream();
            WriteBigEndian(header, (uint)m_Width);
            WriteBigEndian(header, (uint)m_Height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                // PNG rows go from the top; Unity's pixel rows go from the bottom.
                for (int y = m_Height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    for (int x = 0; x < m_Width; x++)
                    {
                        Color pixel = m_Pixels[y * m_Width + x];
                        zlib.WriteByte(ToByte(pixel.r));
                        zlib.WriteByte(ToByte(pixel.g));
                        zlib.WriteByte(ToByte(pixel.b));
                        zlib.WriteByte(ToByte(pixel.a));
                    }
                }
            }
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Loads a PNG (8-bit RGBA, as EncodeToPNG writes) into the texture, taking the image's size.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            MemoryStream compressed = new MemoryStream();
            int width = 0, height = 0;
            for (int at = 8; at + 8 <= data.Length; )
            {
                int length = (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
                string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
                if (type == "IHDR")
                {
                    width = (data[at + 8] << 24) | (data[at + 9] << 16) | (data[at + 10] << 8) | data[at + 11];
                    height = (data[at + 12] << 24) | (data[at + 13] << 16) | (data[at + 14] << 8) | data[at + 15];
                    // Only 8-bit RGBA PNG data is accepted here, and any other PNG colour type or
                    // bit depth gives false. Unity's LoadImage also reads the other PNG colour
                    // types and JPG data.
                    if (data[at + 16] != 8 || data[at + 17] != 6)
                    {
                        return false;
                    }
                }
                else if (type == "IDAT")
                {
                    compressed.Write(data, at + 8, length);
                }
                at += length + 12;
            }

            byte[] rows = new byte[height * (width * 4 + 1)];
            compressed.Position = 0;
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionMode.Decompress))
            {
                zlib.ReadExactly(rows, 0, rows.Length);
            }

            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
            int stride = width * 4;
            byte[] previous = new byte[stride];
            for (int row = 0; row < height; row++)
            {
                int filter = rows[row * (stride + 1)];
                byte[] line = new byte[stride];
                for (int i = 0; i < stride; i++)
                {
                    int left = i >= 4 ? line[i - 4] : 0, up = previous[i], corner = i >= 4 ? previous[i - 4] : 0;
                    int predicted = filter == 1 ? left : filter == 2 ? up : filter == 3 ? (left + up) / 2 : filter == 4 ? Paeth(left, up, corner) : 0;
                    line[i] = (byte)(rows[row * (stride + 1) + 1 + i] + predicted);
                }
                for (int x = 0; x < width; x++)
                {
                    m_Pixels[(height - 1 - row) * width + x] = new Color(line[x * 4] / 255f, line[x * 4 + 1] / 255f, line[x * 4 + 2] / 255f, line[x * 4 + 3] / 255f);
                }
                previous = line;
            }
            return true;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = System.Math.Abs(p - a), pb = System.Math.Abs(p - b), pc = System.Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        private static byte ToByte(float channel)
        {
            return (byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            WriteBigEndian(stream, (uint)data.Length);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            uint crc = Crc32(Crc32(0xFFFFFFFFu, typeBytes), data) ^ 0xFFFFFFFFu;
            WriteBigEndian(stream, crc);
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        /// <summary>
        /// Feeds bytes to a running CRC-32 (the PNG one: polynomial 0xEDB88320).
        /// </summary>
        private static uint Crc32(uint crc, byte[] data)
        {
            if (s_CrcTable == null)
            {
                s_CrcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    s_CrcTable[n] = c;
                }
            }
            foreach (byte b in data)
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }
        #endregion PNG
    }
}
