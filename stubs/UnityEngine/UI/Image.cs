// Stand-in for Unity UI's Image: the sprite shown, how it fills, and its native size (no drawing).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        float m_fillAmount = 1f;

        public Sprite sprite { get; set; }

        public Sprite overrideSprite { get; set; }

        public Type type { get; set; }

        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;

        public bool fillClockwise { get; set; } = true;

        public int fillOrigin { get; set; }

        public bool preserveAspect { get; set; }

        /// <summary>The filled part, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            Sprite shown = overrideSprite != null ? overrideSprite : sprite;
            RectTransform rt = rectTransform;
            if (shown != null && rt != null)
            {
                rt.anchorMax = rt.anchorMin;
                rt.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
            }
        }
    }
}
