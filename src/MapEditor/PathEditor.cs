/*
 * Tracks one selected island for editing paths by hand. The first SelectedIsland call stores its
 * id; each later call, until UnselectedIsland, connects the selected island to the one passed in.
 * TryRemoveSelectPath deletes every path of the selected island. Selection and deselection do
 * nothing unless a PathShower is on the same object.
 */
using UnityEngine;


namespace MapEditor
{
    public class PathEditor : MonoBehaviour
    {
        public static GameObject editorObject = null;

        public Vector3 m_mousePosition;

        public PathShower pathShower;

        /// <summary>
        /// -1 means no selection; only ids above 0 count as selected, so an id of 0 is stored but
        /// the next call replaces it instead of connecting.
        /// </summary>
        public int selectIID = -1;

        // Use this for initialization
        void Start()
        {
            selectIID = -1;
            editorObject = gameObject;
        }

        // Update is called once per frame
        void Update()
        {

        }


        public void SelectedIsland(int iID)
        {
            if (pathShower == null)
            {
                pathShower = gameObject.GetComponent<PathShower>();
            }

            if (pathShower == null)
            {
                return;
            }
            if (selectIID > 0)
            {
                IslandPathMgr.Instance.TryConnectPath(selectIID, iID);   
            }
            else
            {
                selectIID = iID;
            }
        }

        public void UnselectedIsland()
        {
            if (pathShower == null)
            {
                pathShower = gameObject.GetComponent<PathShower>();
            }

            if (pathShower == null)
            {
                return;
            }
            selectIID = -1;
        }

        public void TryRemoveSelectPath()
        {
            if (selectIID > 0)
            {
                IslandPathMgr.Instance.DelPathByIID(selectIID);
            }
        }
    }
}
