/*
 * Scales the mother ship from 1 to 2 as the camera moves from flod 307.57 down to 196.52,
 * rescaling on any LOD change, on the first call or on a forced refresh. The offline tutorial pins
 * the scale at 2.5, and setting isUpdate to false stops all updates.
 */
using UnityEngine;

public class LodMotherShip : LodControlBase {
    public const float k_CityLod = 307.57f;
    public const float k_MapLod = 196.52f;

    float lodDelta;
    public bool isFirst = true;
	public bool isUpdate = true;
    public static float scaleNow = 1f;

    private void Awake() {
		// This equals k_CityLod minus k_MapLod (307.57 − 196.52), so the interpolation reaches
		// exactly 2 at the map threshold.
		lodDelta = 111.05f;
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new System.EventHandler(OnSpawn);
        poolObject.Despawned += new System.EventHandler(OnDespawn);
    }

    public void OnSpawn(object sender, System.EventArgs e) {
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, System.EventArgs e) {
        RemoveLodUpdateCallback();
    }

    private void ScaleUpdate(LodInfo newLod) {
        float scaleTmp;
        if (newLod.flod >= k_CityLod) {
            scaleTmp = 1;
        }
        else if (newLod.flod <= k_MapLod) {
			scaleTmp = 2f;
        }
        else {
			// Example: flod 252.045, midway between the two thresholds, gives 1 + 55.525 / 111.05
			// = 1.5.
			scaleTmp = 1f + (k_CityLod - newLod.flod) * 1f / lodDelta;
        }

        gameObject.transform.localScale = new Vector3(scaleTmp, scaleTmp, scaleTmp);
        isFirst = false;
        isNeedUpdateOnce = false;
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!isUpdate)
        {
            return;
        }
        if (TutorialMgr.getInstance().IsTutorialOffLine()) {
            gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
            return;
        }
        // ScaleUpdate clears both isFirst and isNeedUpdateOnce, so after the first pass only a LOD
        // change or a new forced refresh rescales.
        if (oldLod != newLod || isFirst || isNeedUpdateOnce) {
            ScaleUpdate(newLod);
        }

    }
	
}
