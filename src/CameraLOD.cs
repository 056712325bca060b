/*
 * Forces the LOD groups of every pooled object to their highest level while this camera culls,
 * then returns them to automatic selection before it renders. Unity calls OnPreCull and
 * OnPreRender on a script attached to a camera, so the forced level covers only this camera's
 * culling pass.
 */
using UnityEngine;

public class CameraLOD : MonoBehaviour {
    void Start()
    {
        Debug.Log("CameraLOD Start");
    }

	// Update is called once per frame
	void Update () {
	}

    void OnPreCull()
    {
        System.Collections.Generic.List<GameObject> list = PoolManager.GetObjects();
        foreach(GameObject obj in list){
            // Unity's bool conversion on GameObject is false for destroyed objects, so entries
            // that are still in the pool list but have been destroyed are skipped.
            if (obj)
            {
                LodControl lod = obj.GetComponent<LodControl>();
                if (lod != null)
                {
                    lod.SetLodLevel(LodLevel.LodHightest);
                }
            }
             
        }
    }
    void OnPreRender()
    {
        System.Collections.Generic.List<GameObject> list = PoolManager.GetObjects();
        foreach (GameObject obj in list)
        {
            if (obj)
            {
                LodControl lod = obj.GetComponent<LodControl>();
                if (lod != null)
                {
                    lod.SetLodLevel(LodLevel.LodAuto);
                }
            }

        }
    }
}
