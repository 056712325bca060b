/*
 * Estimates how many map cells the main camera's view covers and draws that view. The four
 * far-plane corners are converted to world points, and rays from the main camera through them are
 * intersected with the ground plane y = 0. The hits are rounded to cell offsets, and OnGUI shows
 * the height times width count. OnDrawGizmos draws the same corner rays.
 */
using UnityEngine;

namespace MapEditor
{
    public class EditorCamera : MonoBehaviour
    {
        /// <summary>
        /// Ground plane through the origin with an upward normal; it must be created in Awake
        /// before any raycast.
        /// </summary>
        Plane m_plane;

        // Use this for initialization
        void Start()
        {
        }

        void Awake()
        {
            m_plane = new Plane(Vector3.up, Vector3.zero);
        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Rounds each axis to the nearest cell, with halves rounded toward zero: values within
        /// ±0.5 give 0, 1.2 gives 1, 1.5 gives 1, 1.6 gives 2 and -1.6 gives -2.
        /// </summary>
        Vector2 GetMapOffset(Vector2 wPos)
        {
            int offX = 0;

            if (Mathf.Abs (wPos.x) <= 0.5f) {
	
			} else if (wPos.x > 0) {
		    offX = Mathf.CeilToInt (wPos.x - 0.5f);
		} else {
		    offX = Mathf.FloorToInt (wPos.x + 0.5f);
		}
		
		int offY = 0;
		if (Mathf.Abs (wPos.y) <= 0.5f) {
	
			} else if (wPos.y > 0) {
		    	offY = Mathf.CeilToInt (wPos.y - 0.5f);
			}
			else
			{
				offY = Mathf.FloorToInt (wPos.y + 0.5f);
			}

            return new Vector2(offX,offY);
        }

        Vector2 GetRaycastPointWPos(Vector3 pos)
        {
            float distance = 0;
            Ray ray = new Ray(Camera.main.transform.position, pos - Camera.main.transform.position);
            // A ray parallel to the plane or pointing away from it misses and returns (0,0), which
            // looks the same as a hit at the origin.
            if (m_plane.Raycast(ray, out distance))
            {
                var posxz = ray.GetPoint(distance);
                return new Vector2(posxz.x, posxz.z);
            }
            return Vector2.zero;
        }

        void OnGUI()
        {
            // The corners come from this object's camera, while the far distance and the ray
            // origin come from Camera.main.
            var posF0 = camera.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.farClipPlane));
            var posF1 = camera.ViewportToWorldPoint(new Vector3(0, 1, Camera.main.farClipPlane));
            var posF2 = camera.ViewportToWorldPoint(new Vector3(1, 0, Camera.main.farClipPlane));
            var posF3 = camera.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.farClipPlane));

            var pos0 = GetRaycastPointWPos(posF0);
            var pos1 = GetRaycastPointWPos(posF1);
            var pos2 = GetRaycastPointWPos(posF2);
            var pos3 = GetRaycastPointWPos(posF3);

            var posRay0 = GetMapOffset(pos0);
            var posRay1 = GetMapOffset(pos1);
            var posRay2 = GetMapOffset(pos2);
            // Height is the bottom-left to top-left cell distance and width is the bottom-left to
            // bottom-right distance, both truncated to int; for example, (0,0), (0,12) and (8,0)
            // display 96.
            var height = (int)Vector2.Distance(posRay0, posRay1);
            var width = (int)Vector2.Distance(posRay0, posRay2);
            GUIStyle guiStyle = new GUIStyle();
            guiStyle.fontSize = 40;
            GUI.Label(new Rect(10, 50, 150, 100), (height * width).ToString(),guiStyle);
        }

        public void OnDrawGizmos()
        {
            var posF0 = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.farClipPlane));
            var posF1 = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, Camera.main.farClipPlane));
            var posF2 = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, Camera.main.farClipPlane));
            var posF3 = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, Camera.main.farClipPlane));

            var pos0 = GetRaycastPointWPos(posF0);
            var pos1 = GetRaycastPointWPos(posF1);
            var pos2 = GetRaycastPointWPos(posF2);
            var pos3 = GetRaycastPointWPos(posF3);
            Gizmos.color = Color.blue;
            // Blue lines join the far-plane corners to the camera; red lines join the ground hits
            // to the camera.
            Gizmos.DrawLine(posF0, Camera.main.transform.position);
            Gizmos.DrawLine(posF1, Camera.main.transform.position);
            Gizmos.DrawLine(posF2, Camera.main.transform.position);
            Gizmos.DrawLine(posF3, Camera.main.transform.position);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(new Vector3(pos0.x, 0, pos0.y), Camera.main.transform.position);
            Gizmos.DrawLine(new Vector3(pos1.x, 0, pos1.y), Camera.main.transform.position);
            Gizmos.DrawLine(new Vector3(pos2.x, 0, pos2.y), Camera.main.transform.position);
            Gizmos.DrawLine(new Vector3(pos3.x, 0, pos3.y), Camera.main.transform.position);
        }
    }
}
