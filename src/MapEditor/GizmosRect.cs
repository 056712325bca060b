/*
 * Serializable rect gizmo stored as a rect element with offset x and y and size w and h. OnInitEnd
 * creates an object when none is set and caches the outline as a one-by-one grid with a single
 * w-by-h cell. It then registers its draw methods on a new GizmosComponent, which draws green
 * normally and blue when selected.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    [XmlRoot(@"rect")]
    public class GizmosRect : CSerialize
    {
        [XmlElement(@"x")]
        public float x { get; set; }

        [XmlElement(@"y")]
        public float y { get; set; }

        [XmlElement(@"w")]
        public float w { get; set; }

        [XmlElement(@"h")]
        public float h { get; set; }

        [XmlIgnore]
        private Vector3[] lines;

        public GizmosRect()
        {
        }

        public override void CollectSerializeInfoStart()
        {
            return;
        }
        public override void CollectSerializeInfoEnd()
        {
            return;
        }

        public override void OnInitCoroutineEnd(GameObject coroutineObject)
        {
            return;
        }
        public override void OnInitEnd()
        {
            if (this.gameObject == null)
            {
                this.gameObject = ObjectManager.Instance.CreateObject(EObjType.Export);
            }


            // As in the grid gizmo, y is added to the world Y, and the lines are not rebuilt if
            // the object moves.
            lines = MapUtils.GetGizmosGrid(this.gameObject.transform.position.x + x,
                                               this.gameObject.transform.position.y + y,
                                               1, 1, w, h);

            GizmosComponent gc = this.gameObject.AddComponent<GizmosComponent>();
            gc.onDraw = this.OnDraw;
            gc.onDrawSelected = this.OnDrawSelected;
        }

        void DrawRect()
        {
            // Points are taken in pairs, lines[0] to lines[1] and lines[2] to lines[3], so the
            // array must have an even length.
            for (int i = 0; i < lines.Length; i += 2)
            {
                Gizmos.DrawLine(lines[i], lines[i + 1]);
            }
        }

        public void OnDraw()
        {
            Gizmos.color = Color.green;

            DrawRect();
        }

        public void OnDrawSelected()
        {
            Gizmos.color = Color.blue;

            DrawRect();
        }
    }
}
