// Stand-in for Unity's Texture, Texture2D and RenderTexture: sizes, sampling settings and stored pixels (no GPU side).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47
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

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
        DefaultHDR = 9,
        RFloat = 14,
        RHalf = 15,
        R8 = 16
    }

    public class Texture : Object
    {
        protected int m_width;
        protected int m_height;

        public virtual int width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public virtual int height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        /// <summary>A blank pixel grid of the texture's size (cleared to transparent black).</summary>
        internal Color[] m_pixels = new Color[0];

        internal void Allocate(int w, int h)
        {
            m_width = w;
            m_height = h;
            m_pixels = new Color[Math.Max(0, w) * Math.Max(0, h)];
        }

        internal Color PixelAt(int x, int y)
        {
            if (m_width <= 0 || m_height <= 0 || m_pixels.Length == 0)
            {
                return new Color(0f, 0f, 0f, 0f);
            }
            x = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(x, 0, m_width - 1) : ((x % m_width) + m_width) % m_width;
            y = wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(y, 0, m_height - 1) : ((y % m_height) + m_height) % m_height;
            return m_pixels[y * m_width + x];
        }
    }

    public class Texture2D : Texture
    {
        readonly TextureFormat m_format;
        readonly bool m_mipmap;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            name = "";
            m_format = format;
            m_mipmap = mipmap;
            Allocate(width, height);
        }

        /// <summary>
        /// The linear flag is ignored in this stub; in Unity it marks the texture as holding linear
        /// rather than sRGB color data.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap)
        {
        }

        public TextureFormat format
        {
            get { return m_format; }
        }

        public Color GetPixel(int x, int y)
        {
            return PixelAt(x, y);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height)
            {
                m_pixels[y * m_width + x] = color;
            }
        }

        /// <summary>Every pixel, row by row from the bottom row up.</summary>
        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = PixelAt(x + i, y + j);
                }
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture size");
            }
            Array.Copy(colors, m_pixels, colors.Length);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        /// <summary>Uploading is a no-op: the stored pixels are already what is read back.</summary>
        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public bool Resize(int w, int h)
        {
            Allocate(w, h);
            return true;
        }

        /// <summary>
        /// Takes the image's size from its PNG or JPEG header (the pixels are not decoded and stay blank);
        /// false for data of neither kind.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (!ImageHeader.TryReadSize(data, out w, out h))
            {
                return false;
            }
            Allocate(w, h);
            return true;
        }

        /// <summary>Copies a block of the active render texture's pixels to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int sx = (int)source.x;
            int sy = (int)source.y;
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    // With no active render texture, this stub writes transparent black, whereas
                    // Unity reads from the screen.
                    Color c = rt != null ? rt.PixelAt(sx + i, sy + j) : new Color(0f, 0f, 0f, 0f);
                    SetPixel(destX + i, destY + j, c);
                }
            }
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            ReadPixels(source, destX, destY);
        }
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_free = new List<RenderTexture>();
        static RenderTexture s_active;
        bool m_created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            name = "";
            this.depth = depth;
            this.format = format;
            Allocate(width, height);
        }

        public int depth { get; set; }

        public RenderTextureFormat format { get; set; }

        public static RenderTexture active
        {
            get { return s_active; }
            set { s_active = value; }
        }

        public bool Create()
        {
            // Only sets a flag in this stub, whereas Unity allocates the render texture's GPU
            // resource here.
            m_created = true;
            return true;
        }

        /// <summary>A texture of that size and format from the free pool, else a new one.</summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            for (int i = 0; i < s_free.Count; i++)
            {
                RenderTexture rt = s_free[i];
                if (rt.m_width == width && rt.m_height == height && rt.depth == depthBuffer && rt.format == format)
                {
                    s_free.RemoveAt(i);
                    // A pooled texture comes back cleared here, because Allocate makes a fresh
                    // pixel grid; Unity does not promise what a reused temporary render texture
                    // holds.
                    rt.Allocate(width, height);
                    return rt;
                }
            }
            RenderTexture created = new RenderTexture(width, height, depthBuffer, format);
            created.Create();
            return created;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return GetTemporary(width, height, 0, RenderTextureFormat.Default);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !s_free.Contains(temp))
            {
                // Pooled textures stay in the free list until a matching request takes them,
                // whereas Unity also frees temporary render textures left unused for a few frames.
                s_free.Add(temp);
            }
        }
    }

    /// <summary>Reads an image's width and height from a PNG or JPEG header.</summary>
    static class ImageHeader
    {
        internal static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (data == null)
            {
                return false;
            }
            // PNG: 8-byte signature, then the IHDR chunk with big-endian width and height.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            // JPEG: walk the segments up to a start-of-frame marker (SOF0..SOF15 but DHT, JPG, DAC).
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int pos = 2;
                while (pos + 9 < data.Length)
                {
                    if (data[pos] != 0xFF)
                    {
                        return false;
                    }
                    byte marker = data[pos + 1];
                    int length = (data[pos + 2] << 8) | data[pos + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (data[pos + 5] << 8) | data[pos + 6];
                        width = (data[pos + 7] << 8) | data[pos + 8];
                        return true;
                    }
                    pos += 2 + length;
                }
            }
            return false;
        }
    }
}
