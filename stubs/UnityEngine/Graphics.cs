// Stand-in for Unity's Graphics (blits copy pixels between textures, nothing is drawn) and the UnityEngine.Rendering enums.

namespace UnityEngine
{
    public sealed class Graphics
    {
        /// <summary>
        /// Copies the source's pixels into the destination (the active render texture when null), scaled by nearest
        /// sample; without drawing, a material's shader does not change them.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            Texture target = dest;
            if (target == null)
            {
                target = RenderTexture.active;
            }
            if (source == null || target == null || target.width <= 0 || target.height <= 0)
            {
                return;
            }
            Color[] pixels = new Color[target.width * target.height];
            for (int y = 0; y < target.height; y++)
            {
                for (int x = 0; x < target.width; x++)
                {
                    pixels[y * target.width + x] = source.PixelAt(x * source.width / target.width, y * source.height / target.height);
                }
            }
            target.m_pixels = pixels;
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            Blit(source, dest, mat, -1);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
            if (mat != null)
            {
                mat.mainTexture = source;
            }
            Blit(source, dest);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        DstColor = 2,
        SrcColor = 3,
        OneMinusDstColor = 4,
        SrcAlpha = 5,
        OneMinusSrcColor = 6,
        DstAlpha = 7,
        OneMinusDstAlpha = 8,
        SrcAlphaSaturate = 9,
        OneMinusSrcAlpha = 10
    }

    public enum CullMode
    {
        Off = 0,
        Front = 1,
        Back = 2
    }
}
