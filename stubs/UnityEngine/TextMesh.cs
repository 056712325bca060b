// Stand-in for Unity's TextMesh and Font: the text shown in the world, its look, and the box it takes (no glyphs drawn).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public sealed class Font : Object
    {
        public Font()
        {
            name = "";
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }

        /// <summary>The size a text takes when it asks for size 0.</summary>
        public int fontSize { get; set; } = 16;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public Font font { get; set; }
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
        public TextAnchor anchor { get; set; }

        /// <summary>
        /// The local box the text takes: each line as high as the font size times characterSize / 10, each character
        /// half that wide (a tab tabSize characters), placed around the origin by the anchor.
        /// </summary>
        internal Bounds LocalBounds()
        {
            int size = fontSize > 0 ? fontSize : (font != null ? font.fontSize : 13);
            float lineHeight = size * characterSize * 0.1f;
            string[] lines = (text ?? "").Replace("\r", "").Split('\n');
            float widest = 0f;
            foreach (string line in lines)
            {
                float chars = 0f;
                foreach (char c in line)
                {
                    chars += c == '\t' ? tabSize : (c > 0x2E80 ? 1f : 0.5f);
                }
                widest = Mathf.Max(widest, chars * lineHeight);
            }
            float height = lineHeight * (1f + (lines.Length - 1) * lineSpacing);
            int column = (int)anchor % 3;
            int row = (int)anchor / 3;
            float left = column == 0 ? 0f : (column == 1 ? -widest * 0.5f : -widest);
            float top = row == 0 ? 0f : (row == 1 ? height * 0.5f : height);
            Vector3 center = new Vector3(left + widest * 0.5f, top - height * 0.5f, 0f);
            return new Bounds(center, new Vector3(widest, height, 0f));
        }
    }
}
