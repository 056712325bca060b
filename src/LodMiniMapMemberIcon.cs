/*
 * Toggles a pooled member icon's minimap visibility at flod 150. Spawn and despawn add and remove
 * the LodUpdate callback. Each call sets m_isInLodView false above 150 and true at or below, only
 * when IsLodChanged reports a change against 150 or a one-shot refresh is pending.
 */
using UnityEngine;

public class LodMiniMapMemberIcon : LodControlBase {

    public const float k_ShowMiniMapMemberLodMin = 150f;

    void Awake() {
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
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapMemberLodMin);
        if (isNeedUpdateOnce || needUpdate) {
            if (newLod.flod > k_ShowMiniMapMemberLodMin) {
                m_isInLodView = false;
            }
            else {
                m_isInLodView = true;
            }
        }
        // Cleared after each call so a pending forced refresh is applied once; this class's
        // OnSpawn does not set the flag itself.
        isNeedUpdateOnce = false;
    }
}
