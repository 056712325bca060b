/*
 * Moves the editor camera rig with touch and switches between three child cameras (near, normal,
 * far), keeping only one active at a time. Each frame Update runs UpdateTouch. A one-finger drag
 * pans the rig, a pinch steps the zoom, and three fingers step it outward. Every zoom change goes
 * through OnMouseScrollWheel, which clamps m_curCameraIndex and then calls OnSwitchCameara.
 * m_lastCount carries the previous frame's touch count, so each gesture records its baseline on
 * its first frame before it acts.
 */
using UnityEngine;

namespace MapEditor
{
    public class EditorCameraControl : MonoBehaviour
    {

        /// <summary>
        /// Zoom levels ordered from nearest to farthest: 0 near, 1 normal, 2 far; a positive scroll
        /// offset moves toward index 0.
        /// </summary>
        GameObject[] m_cameras;


        // Use this for initialization
        void Awake()
        {
            m_cameras = new GameObject[3];
            // The three children must exist under this transform, because .gameObject is read
            // directly from each lookup result; Awake sets the index but does not call
            // OnSwitchCameara, so the initial active states come from the scene.
            m_cameras[1] = transform.FindChild("CameraNormal").gameObject;
            m_cameras[0] = transform.FindChild("CameraNear").gameObject;
            m_cameras[2] = transform.FindChild("CameraFar").gameObject;
            m_curCameraIndex = 1;
            m_tmpPos2 = new Vector2[2];

        }

        /// <summary>
        /// Units per frame for key movement, applied to both local x and z.
        /// </summary>
        float m_speed = 1f;

        int m_curCameraIndex = 1;
        // Update is called once per frame
        void Update()
        {
            if (!CMap.Instance.isInit)
            {
            }
            UpdateTouch();
        }

        void UpdateMouse()
        {
            // The scroll axis only steps the zoom level; its magnitude does not matter.
            OnMouseScrollWheel(Input.GetAxis("Mouse ScrollWheel"));
            if (Input.GetMouseButton(0))
            {
                var offx = Input.GetAxis("Mouse X");
                var offy = Input.GetAxis("Mouse Y");
                // The drag pans only when both mouse axes moved this frame, and it then returns so
                // that keys are ignored for that frame.
                if (offx != 0 && offy != 0)
                {
                    transform.Translate(new Vector3(offx, 0, offy));
                    return;
                }
            }
            // Keys move diagonally in local space, for example W with m_speed 1 translates (1, 0,
            // -1); only the first matching key in this chain takes effect each frame.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                transform.Translate(new Vector3(m_speed, 0, -m_speed));
            }
            else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                transform.Translate(new Vector3(m_speed, 0, +m_speed));
            }
            else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                transform.Translate(new Vector3(-m_speed, 0, +m_speed));
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                transform.Translate(new Vector3(-m_speed, 0, -m_speed));
            }
        }

        /// <summary>
        /// Last finger position used as the drag origin, rebased after every move.
        /// </summary>
        Vector2 m_tmpPos;
        /// <summary>
        /// Pinch spread baseline, reset only when a zoom step fires.
        /// </summary>
        float m_touchDistance;
        Vector2[] m_tmpPos2;
        /// <summary>
        /// Touch count seen on the previous frame; 0 means no gesture is in progress.
        /// </summary>
        int m_lastCount;
        void UpdateTouch()
        {
            // The first frame of a one-finger touch only records the start position; later frames
            // pan by the delta divided by 5, so a 50 px move right translates 10 units on local x.
            if (Input.touchCount == 1)
            {
                if (m_lastCount != 1)
                {
                    m_lastCount = 1;
                    m_tmpPos = Input.GetTouch(0).position;
                    return;
                }
                m_lastCount = 1;
                var t0 = Input.GetTouch(0);
                var pos = t0.position - m_tmpPos;
                var offx = pos.x / 5;
                var offy = pos.y / 5;
                if (offx == 0 && offy == 0) {
		
					} else {
                transform.Translate(new Vector3(offx, 0, offy));
                m_tmpPos = Input.GetTouch(0).position;
			}
            }
            else if (SwfInput.touchCount == 2)
            {
                if (m_lastCount != 2)
                {
                    m_lastCount = 2;
                    m_touchDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                    return;
                }
                var t0 = Input.GetTouch(0);
                var d = Vector2.Distance(t0.position, Input.GetTouch(1).position);
                if (200 < Mathf.Abs(d - m_touchDistance))
                {
                    this.OnMouseScrollWheel((d - m_touchDistance) / Mathf.Abs(d - m_touchDistance));
                    m_touchDistance = d;
                }
                m_lastCount = 2;
            }
            else if (SwfInput.touchCount == 3)
            {
                m_lastCount = 0;
                this.OnMouseScrollWheel(-1);
            }
            else
            {
                m_lastCount = 0;
            }

        }

        /// <summary>
        /// Snaps the rig into map bounds by converting its x/z to tile coordinates, clamping them
        /// to [0, nRows] and [0, nCols], and converting back; the height (y) is kept.
        /// </summary>
        void FixCamera()
        {
            var pos = transform.position;
            var posOri = TilePostion.WPostoTPos(new Vector2(pos.x, pos.z));
            posOri.x = Mathf.Clamp(posOri.x, 0, CMap.Instance.nRows);
            posOri.y = Mathf.Clamp(posOri.y, 0, CMap.Instance.nCols);
            var wPos = TilePostion.TPostoWPos(posOri);
            pos.x = wPos.x;
            pos.z = wPos.y;
            transform.position = pos;
        }

        void OnMouseScrollWheel(float offset)
        {
            if (offset == 0)
            {
                return;
            }

            if (0 < offset)
            {
                m_curCameraIndex--;
            }
            else if (offset < 0)
            {
                m_curCameraIndex++;
            }
            // The clamp keeps the index in 0..2, so repeated steps past either end only re-apply
            // the same camera.
            m_curCameraIndex = Mathf.Clamp(m_curCameraIndex, 0, 2);
            OnSwitchCameara();
        }

        void OnSwitchCameara()
        {
            // Activates the selected camera and deactivates all others.
            for (int i = 0; i < m_cameras.Length; i++)
            {
                m_cameras[i].SetActive(i == m_curCameraIndex);
            }
        }

    }
}
