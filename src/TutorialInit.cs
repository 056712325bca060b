/*
 * Spawns a copy of the map prefab named FTE at the world origin on Awake.
 */
using UnityEngine;

public class TutorialInit : MonoBehaviour {
    void Awake() {
        GameObject clone = Instantiate(TerrainManager.getInstance().GetMapFTEPrefabByName("FTE")) as GameObject;
        clone.transform.position = Vector3.zero;
    }
}
