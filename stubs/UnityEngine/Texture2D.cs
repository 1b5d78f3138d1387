// Stand-in for the Unity engine: Texture2D, an image: blank pixels of a size, or the PNG/JPG data it was loaded from (a PNG gives its size from its header).
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        byte[] encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            texWidth = Math.Max(0, width);
            texHeight = Math.Max(0, height);
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            int w = 8, h = 8;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            texWidth = w;
            texHeight = h;
            encoded = (byte[])data.Clone();
            return true;
        }

        // The image as PNG: the data it was loaded from, else a blank (transparent) PNG of its size.
        public byte[] EncodeToPNG()
        {
            if (encoded != null) return (byte[])encoded.Clone();
            return Png.Encode(texWidth, texHeight);
        }
    }
}
