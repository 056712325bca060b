/*
 * Shows or hides a fortress minimap icon by camera level of detail. The pool's Spawned and
 * Despawned events add and remove the LodUpdate callback. Each call sets m_isInLodView to false
 * when flod is above 140 and true otherwise, but only when IsLodChanged reports a change against
 * 140 or a one-shot refresh is pending.
 */
using UnityEngine;

public class LodMiniMapFortress : LodControlBase {
    public const float k_FortressHideTowerLod = 140f;

    private void Awake() {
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

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_FortressHideTowerLod);
        if (isNeedUpdateOnce || needUpdate) {
            if (newLod.flod > k_FortressHideTowerLod) {
                m_isInLodView = false;
            }
            else {
                m_isInLodView = true;
            }
        }

        // The flag is cleared after every call, so a forced refresh is applied once; after that,
        // only changes reported against 140 alter visibility.
        isNeedUpdateOnce = false;
    }
}
