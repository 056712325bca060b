// Stand-in for Unity UI's Image: the sprite shown and its fill amount (no drawing).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float m_fillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>The filled part, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }
    }
}
