// Stand-in for Unity's Sprite: a rectangle of a texture with a pivot, and its size in world units.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Texture2D m_texture;
        Rect m_rect;
        Vector2 m_pivot;
        float m_pixelsPerUnit = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        /// <summary>pivot is relative to the rect (0..1); it is kept in pixels as the engine does.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.name = texture != null ? texture.name : "";
            sprite.m_texture = texture;
            sprite.m_rect = rect;
            sprite.m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.m_pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get { return m_texture; }
        }

        public Rect rect
        {
            get { return m_rect; }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
        }

        public float pixelsPerUnit
        {
            get { return m_pixelsPerUnit; }
        }

        /// <summary>The box in world units around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_rect.width / m_pixelsPerUnit, m_rect.height / m_pixelsPerUnit, 0f);
                Vector3 center = new Vector3((m_rect.width * 0.5f - m_pivot.x) / m_pixelsPerUnit, (m_rect.height * 0.5f - m_pivot.y) / m_pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
