// Stand-in for Unity's UnityEngine.Texture2D: pixels in memory, row 0 at the bottom; PNG through StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        #region Pixels
        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        /// <summary>
        /// Empty: set pixels are read back at once, while Unity needs Apply to upload them to the
        /// GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Copies only from RenderTexture.active, so a null active texture throws here, where Unity
        /// reads the screen.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height; y++)
                for (int x = 0; x < source.width; x++)
                    SetPixel(destX + x, destY + y, RenderTexture.active.GetPixel((int)source.x + x, (int)source.y + y));
        }

        internal override Object Clone()
        {
            Texture2D copy = (Texture2D)base.Clone();
            copy.pixels = (Color[])pixels.Clone();
            return copy;
        }
        #endregion

        #region PNG
        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color color = GetPixel(x, height - 1 - y);
                    int at = (y * width + x) * 3;
                    data[at] = (byte)(color.r * 255 + 0.5f);
                    data[at + 1] = (byte)(color.g * 255 + 0.5f);
                    data[at + 2] = (byte)(color.b * 255 + 0.5f);
                }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
        #endregion
    }
}
