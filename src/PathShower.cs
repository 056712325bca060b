/*
 * Draws island paths in the editor as gizmos, with every stored path drawn white. When the
 * PathEditor on this object has an island selected, that island's port gets three rings of radius
 * 10, 6 and 3, and the paths touching it are drawn red. The data comes from the shared
 * IslandPathMgr, so the first draw creates and loads it.
 */
using System.Collections.Generic;
using MapEditor;
using UnityEngine;

public class PathShower : MonoBehaviour
{
    private PathEditor pathEditor;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDrawGizmos()
    {
        int selectIID = -1;
        if (pathEditor == null)
        {
            pathEditor = gameObject.GetComponent<PathEditor>();
        }

        if (pathEditor != null)
        {
            selectIID = pathEditor.selectIID;
        }

        if (selectIID > 0)
        {
            Dictionary<int, IslandNPCPort> npcPort = IslandPathMgr.Instance.islandNpcPort;
            // Throws if the selected id has no port entry.
            Vector3 portPos = npcPort[selectIID].portWorldPos;
            //显示自身
            Vector3[] v3 = MapUtils.GetGizmosCircle(portPos.x, portPos.z, 10);
            Gizmos.color = Color.red;
            MapUtils.GizmosDrawLines(v3);

            v3 = MapUtils.GetGizmosCircle(portPos.x, portPos.z, 6);
            Gizmos.color = Color.yellow;
            MapUtils.GizmosDrawLines(v3);

            v3 = MapUtils.GetGizmosCircle(portPos.x, portPos.z, 3);
            Gizmos.color = Color.green;
            MapUtils.GizmosDrawLines(v3);
        }

        //显示所有
        Dictionary<long, IslandPortPath> v = IslandPathMgr.Instance.islandBakePath;
        if (v != null)
        {
            foreach (var r in v)
            {
                if (selectIID > 0)
                {
                    // Splits the path key into two island ids as key / 100000 and key % 100000;
                    // key 1200034, for example, gives 12 and 34.
                    if (selectIID == r.Key / 100000 || selectIID == r.Key % 100000)
                    {
                        Gizmos.color = Color.red;
                        MapUtils.GizmosDrawSecPointLines(r.Value.path);
                        continue;
                    }
                }
                    Gizmos.color = Color.white;
                MapUtils.GizmosDrawSecPointLines(r.Value.path);
            }
        }
    }
}
