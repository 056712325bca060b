// Stand-in for Unity UI's Graphic and MaskableGraphic: a UI element's colour, material and raycast flag (no drawing).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Material m_material;

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public bool raycastTarget { get; set; } = true;

        public virtual Material material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual void SetNativeSize()
        {
        }

        public virtual void SetAllDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        public virtual void SetMaterialDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }
}
