// Stand-in for Unity UI's Graphic and MaskableGraphic: a UI element's colour and material (no drawing).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Material m_material;

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public virtual Material material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
