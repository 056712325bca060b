// Stand-in for the Spine runtime (spine-csharp): a texture atlas read from a Spine .atlas text.
// Pages and regions are kept as data (names, sizes, UVs); the page texture goes through the
// TextureLoader interface (src/Spine/SpineTypes.cs). No drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Spine
{
    public enum Format
    {
        Alpha,
        Intensity,
        LuminanceAlpha,
        RGB565,
        RGBA4444,
        RGB888,
        RGBA8888,
    }

    public enum TextureFilter
    {
        Nearest,
        Linear,
        MipMap,
        MipMapNearestNearest,
        MipMapLinearNearest,
        MipMapNearestLinear,
        MipMapLinearLinear,
    }

    public class AtlasPage
    {
        public string name;
        public Format format = Format.RGBA8888;
        public TextureFilter minFilter = TextureFilter.Nearest;
        public TextureFilter magFilter = TextureFilter.Nearest;
        public TextureWrap uWrap = TextureWrap.ClampToEdge;
        public TextureWrap vWrap = TextureWrap.ClampToEdge;
        public object rendererObject;
        public int width, height;
    }

    public class AtlasRegion
    {
        public AtlasPage page;
        public string name;
        public int x, y, width, height;
        public float u, v, u2, v2;
        public float offsetX, offsetY;
        public int originalWidth, originalHeight;
        public int index;
        public bool rotate;
    }

    public class Atlas
    {
        private readonly List<AtlasPage> m_pages = new List<AtlasPage>();
        private readonly List<AtlasRegion> m_regions = new List<AtlasRegion>();
        private readonly TextureLoader m_textureLoader;

        public Atlas(TextReader reader, string dir, TextureLoader textureLoader)
        {
            m_textureLoader = textureLoader;
            Load(reader, dir);
        }

        public List<AtlasPage> Pages { get { return m_pages; } }
        public List<AtlasRegion> Regions { get { return m_regions; } }

        private void Load(TextReader reader, string imagesDir)
        {
            AtlasPage page = null;
            AtlasRegion region = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    page = null;
                    region = null;
                    continue;
                }
                int colon = line.IndexOf(':');
                if (page == null)
                {
                    page = new AtlasPage();
                    page.name = line.Trim();
                    m_pages.Add(page);
                    // A null texture loader is skipped here, so each page's rendererObject stays
                    // null, and a null directory is read as empty. The spine-csharp Atlas throws
                    // ArgumentNullException when the loader is null.
                    if (m_textureLoader != null) m_textureLoader.Load(page, Path.Combine(imagesDir ?? "", page.name));
                    continue;
                }
                if (colon < 0)
                {
                    region = new AtlasRegion();
                    region.page = page;
                    region.name = line.Trim();
                    region.index = -1;
                    m_regions.Add(region);
                    continue;
                }
                string key = line.Substring(0, colon).Trim();
                string[] values = line.Substring(colon + 1).Split(',');
                for (int i = 0; i < values.Length; i++) values[i] = values[i].Trim();
                if (region == null)
                {
                    ReadPageValue(page, key, values);
                }
                else
                {
                    ReadRegionValue(region, key, values);
                }
            }
        }

        private static void ReadPageValue(AtlasPage page, string key, string[] values)
        {
            switch (key)
            {
                case "size":
                    page.width = ToInt(values[0]);
                    page.height = ToInt(values[1]);
                    break;
                case "format":
                    page.format = (Format)Enum.Parse(typeof(Format), values[0], true);
                    break;
                case "filter":
                    page.minFilter = (TextureFilter)Enum.Parse(typeof(TextureFilter), values[0], true);
                    page.magFilter = (TextureFilter)Enum.Parse(typeof(TextureFilter), values[values.Length - 1], true);
                    break;
                case "repeat":
                    if (values[0].Contains("x")) page.uWrap = TextureWrap.Repeat;
                    if (values[0].Contains("y")) page.vWrap = TextureWrap.Repeat;
                    break;
            }
        }

        private static void ReadRegionValue(AtlasRegion region, string key, string[] values)
        {
            // Keys not listed here are ignored, so split and pad lines are dropped and a region
            // carries no splits or pads. The spine-csharp AtlasRegion keeps both as int arrays.
            switch (key)
            {
                case "rotate":
                    region.rotate = values[0] == "true";
                    break;
                case "xy":
                    region.x = ToInt(values[0]);
                    region.y = ToInt(values[1]);
                    break;
                case "size":
                    region.width = ToInt(values[0]);
                    region.height = ToInt(values[1]);
                    break;
                case "orig":
                    region.originalWidth = ToInt(values[0]);
                    region.originalHeight = ToInt(values[1]);
                    break;
                case "offset":
                    region.offsetX = ToInt(values[0]);
                    region.offsetY = ToInt(values[1]);
                    break;
                case "index":
                    region.index = ToInt(values[0]);
                    break;
            }
            AtlasPage page = region.page;
            if (page.width > 0 && page.height > 0)
            {
                int w = region.rotate ? region.height : region.width;
                int h = region.rotate ? region.width : region.height;
                region.u = region.x / (float)page.width;
                region.v = region.y / (float)page.height;
                region.u2 = (region.x + w) / (float)page.width;
                region.v2 = (region.y + h) / (float)page.height;
            }
        }

        private static int ToInt(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        public AtlasRegion FindRegion(string name)
        {
            for (int i = 0; i < m_regions.Count; i++)
            {
                if (m_regions[i].name == name) return m_regions[i];
            }
            return null;
        }

        public void Dispose()
        {
            if (m_textureLoader == null) return;
            for (int i = 0; i < m_pages.Count; i++)
            {
                m_textureLoader.Unload(m_pages[i].rendererObject);
            }
        }
    }
}
