// Stand-in for Unity's RectTransform: a UI transform with anchors, pivot and size; the rect and anchored position are computed from them and the parent.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin
        {
            get { return m_anchorMin; }
            set
            {
                Vector2 anchored = anchoredPosition;
                m_anchorMin = value;
                anchoredPosition = anchored;
            }
        }

        public Vector2 anchorMax
        {
            get { return m_anchorMax; }
            set
            {
                Vector2 anchored = anchoredPosition;
                m_anchorMax = value;
                anchoredPosition = anchored;
            }
        }

        public Vector2 pivot
        {
            get { return m_pivot; }
            set { m_pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_sizeDelta; }
            set { m_sizeDelta = value; }
        }

        RectTransform ParentRect()
        {
            return parent as RectTransform;
        }

        /// <summary>The size: sizeDelta plus the part of the parent's size spanned by the anchors.</summary>
        Vector2 Size()
        {
            RectTransform p = ParentRect();
            if (p == null)
            {
                return m_sizeDelta;
            }
            Rect pr = p.rect;
            return new Vector2(m_sizeDelta.x + pr.width * (m_anchorMax.x - m_anchorMin.x), m_sizeDelta.y + pr.height * (m_anchorMax.y - m_anchorMin.y));
        }

        /// <summary>The point in the parent's local space where the anchors (weighted by the pivot) sit.</summary>
        Vector2 AnchorReference()
        {
            RectTransform p = ParentRect();
            if (p == null)
            {
                return Vector2.zero;
            }
            Rect pr = p.rect;
            float ax = Mathf.Lerp(m_anchorMin.x, m_anchorMax.x, m_pivot.x);
            float ay = Mathf.Lerp(m_anchorMin.y, m_anchorMax.y, m_pivot.y);
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }

        /// <summary>The rectangle in local space, with the pivot at the origin.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 local = localPosition;
                Vector2 reference = AnchorReference();
                return new Vector2(local.x - reference.x, local.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(value.x + reference.x, value.y + reference.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                Vector2 anchored = anchoredPosition;
                return new Vector3(anchored.x, anchored.y, localPosition.z);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(value.x + reference.x, value.y + reference.y, value.z);
            }
        }

        /// <summary>
        /// This is read-only here, unlike Unity's, where setting offsetMin or offsetMax moves that
        /// edge by changing anchoredPosition and sizeDelta.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot); }
        }

        /// <summary>The four corners in world space, clockwise from the bottom left.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // A null array or one shorter than four throws here, where Unity logs an error and
            // returns without writing.
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
