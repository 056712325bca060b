/*
 * Each frame, asks the world map manager to update all troops.
 */
using UnityEngine;

public class TroopMgr : MonoBehaviour {
	void Update () {
        WorldMapMgr.getInstance().UpdateAllTroops();
	}
}
