// Stand-in for the Unity engine: Texture and Texture2D. A Texture2D keeps its pixels in memory so
// that code reading and writing them works; nothing is uploaded or drawn.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    /// <summary>A six-sided texture (sky boxes); it keeps its size and draws nothing.</summary>
    public sealed class Cubemap : Texture
    {
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            base.width = width;
            base.height = height;
            format = textureFormat;
            m_pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public Color[] GetPixels() { return (Color[])m_pixels.Clone(); }

        /// <summary>
        /// The mip level is ignored here, so every level gives the full-size pixels, whereas Unity
        /// returns the smaller image it keeps for that level of the mip chain.
        /// </summary>
        public Color[] GetPixels(int miplevel) { return GetPixels(); }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, m_pixels, colors.Length);
        }

        /// <summary>Uploads the pixels to the graphics card in the engine; the stand-in has no card.</summary>
        public void Apply() { }

        /// <summary>
        /// Both arguments are ignored here, so the pixels stay readable even when
        /// makeNoLongerReadable is true, whereas Unity then frees its CPU copy and later pixel
        /// reads fail.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public byte[] EncodeToJPG(int quality) { return JpegEncoder.Encode(m_pixels, width, height, quality); }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        /// <summary>Fills the pixels from raw bytes laid out in the texture's format, rows from the bottom.</summary>
        public void LoadRawTextureData(byte[] data)
        {
            int bpp = BytesPerPixel(format);
            if (data == null || data.Length < m_pixels.Length * bpp)
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            for (int i = 0; i < m_pixels.Length; i++)
            {
                int o = i * bpp;
                switch (format)
                {
                    case TextureFormat.Alpha8: m_pixels[i] = new Color32(255, 255, 255, data[o]); break;
                    case TextureFormat.RGB24: m_pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], 255); break;
                    case TextureFormat.ARGB32: m_pixels[i] = new Color32(data[o + 1], data[o + 2], data[o + 3], data[o]); break;
                    case TextureFormat.BGRA32: m_pixels[i] = new Color32(data[o + 2], data[o + 1], data[o], data[o + 3]); break;
                    default: m_pixels[i] = new Color32(data[o], data[o + 1], data[o + 2], data[o + 3]); break;
                }
            }
        }

        static int BytesPerPixel(TextureFormat f)
        {
            switch (f)
            {
                case TextureFormat.Alpha8: return 1;
                case TextureFormat.RGB24: return 3;
                default: return 4;
            }
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        BGRA32 = 14
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
