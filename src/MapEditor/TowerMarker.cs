/*
 * Describes one tower: slots[i] is paired with towerAtt[i], each slot's children are rebuilt on
 * Start, and gizmos draw the march and prison points. With ExecuteInEditMode, Start in edit mode
 * rebuilds at once, while in play mode a coroutine spreads the work over frames. GetAtt and
 * GetSlot export the attribute list and the slot positions. towerAtt.Count must not exceed
 * slots.Count, and each slot used needs a TowerPoint component.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace MapEditor
{
    [UnityEngine.ExecuteInEditMode]
    public class TowerMarker : MonoBehaviour
    {

        public List<Transform> slots;
        public List<TowerAtt> towerAtt;
        public TowerAtt center;

        /// <summary>
        /// The march points in TowerAtt are offsets from their slot or tower, but prision is used
        /// as an absolute world position.
        /// </summary>
        public Color marchColor0 = new Color(0.5F, 0.5F, 1);
        public Color marchColor = new Color(0F, 0F, 1);
        public Color prisionColor = new Color(1F, 0F, 0);
        public Vector3 prision;

        // Use this for initialization
        void Start()
        {
            if (Application.isPlaying)
            {
                StartCoroutine(InitChild());
            }
            else
            {
                InitChildOnEditor();
            }
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Yields one frame after each destroyed child and after each slot is filled, so a full
        /// rebuild takes several frames.
        /// </summary>
        IEnumerator InitChild()
        {
            //Delete Child
            for (int i = 0; i < slots.Count; i++)
            {
                var t = slots[i];
                // Children are destroyed from the last index down, so the indexes of the ones
                // still to be removed stay valid.
                for (int c = t.childCount - 1; c >= 0; c--)
                {
                    Object.DestroyImmediate(t.GetChild(c).gameObject);
                    yield return null;
                }
            }
            //  Add Child
            for (int i = 0; i < towerAtt.Count; i++)
            {
                var ip = slots[i].GetComponent<TowerPoint>();
                ip.SetPoint(slots[i], towerAtt[i]);
                yield return null;
            }
        }

        void InitChildOnEditor()
        {
            //Delete Child
            for (int i = 0; i < slots.Count; i++)
            {
                var t = slots[i];
                for (int c = t.childCount - 1; c >= 0; c--)
                {
                    Object.DestroyImmediate(t.GetChild(c).gameObject);
                }
            }
            //  Add Child
            for (int i = 0; i < towerAtt.Count; i++)
            {
                var ip = slots[i].GetComponent<TowerPoint>();
                ip.SetPoint(slots[i], towerAtt[i]);
            }
        }

        /// <summary>
        /// Draws a line from the tower to each point plus a 0.5-radius circle at that point's x/z;
        /// for example, a marchPoint of (2,0,0) on a tower at (10,0,5) draws to (12,0,5).
        /// </summary>
        void DrawGizmos(bool isSelect)
        {
            var pos = gameObject.transform.position;
            var polyPison = prision;
            Gizmos.color = prisionColor;
            Gizmos.DrawLine(pos, polyPison);
            MapUtils.GizmosDrawLines(MapUtils.GetGizmosCircle(polyPison.x, polyPison.z, 0.5f));

            var cen = gameObject.transform.position;
            var ano = new Vector3(cen.x, 0, cen.z);
            var polyM0 = center.marchPoint0 + cen;
            Gizmos.color = marchColor0;
            Gizmos.DrawLine(cen, polyM0);
            MapUtils.GizmosDrawLines(MapUtils.GetGizmosCircle(polyM0.x, polyM0.z, 0.5f));

            var polyM = center.marchPoint + cen;
            Gizmos.color = marchColor;
            Gizmos.DrawLine(cen, polyM);
            MapUtils.GizmosDrawLines(MapUtils.GetGizmosCircle(polyM.x, polyM.z, 0.5f));

            for (int i = 0; i < towerAtt.Count; i++)
            {
                var align = new Vector3(slots[i].position.x, 0, slots[i].position.z);
                var polyM0i = towerAtt[i].marchPoint0 + slots[i].transform.position;
                Gizmos.color = marchColor0;
                Gizmos.DrawLine(slots[i].transform.position, polyM0i);
                MapUtils.GizmosDrawLines(MapUtils.GetGizmosCircle(polyM0i.x, polyM0i.z, 0.5f));

                var polyMi = towerAtt[i].marchPoint + slots[i].transform.position;
                Gizmos.color = marchColor;
                Gizmos.DrawLine(slots[i].transform.position, polyMi);
                MapUtils.GizmosDrawLines(MapUtils.GetGizmosCircle(polyMi.x, polyMi.z, 0.5f));
            }
        }

        void OnDrawGizmos()
        {
            // In play mode only the selected-object gizmos are drawn.
            if (Application.isPlaying)
            {
                return;
            }
            DrawGizmos(false);
        }

        void OnDrawGizmosSelected()
        {
            DrawGizmos(true);
        }

        public TowerAtt[] GetAtt()
        {
            return towerAtt.ToArray();
        }
        /// <summary>
        /// Positions are localPosition, so they are relative to each slot's parent.
        /// </summary>
        public TowerSlot[] GetSlot()
        {
            TowerSlot[] slot = new TowerSlot[slots.Count];
            for (int i = 0; i < slots.Count; i++)
            {

                slot[i] = new TowerSlot();
                slot[i].pos = slots[i].localPosition;
            }
            return slot;
        }
    }

}
