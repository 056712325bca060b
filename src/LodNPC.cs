/*
 * Shows a pooled NPC at flod 150 or above and hides it below, keeping camera menu mask 8 in step
 * with that threshold. Spawn enables the component, registers the callback and forces a refresh.
 * Despawn unregisters the callback and disables the component, and LodUpdate returns early while
 * it is disabled.
 */
using UnityEngine;

public class LodNPC : LodControlBase {

    public const float k_HideLod = 150f;
    public const float k_AllHideInCity = 310f;

    void Awake() {
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new System.EventHandler(OnSpawn);
        poolObject.Despawned += new System.EventHandler(OnDespawn);
    }

    public void OnSpawn(object sender, System.EventArgs e) {
        this.enabled = true;
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
    }

    public void OnDespawn(object sender, System.EventArgs e) {
        RemoveLodUpdateCallback();
        this.enabled = false;
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!this.enabled) {
            return;
        }

        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (needUpdate) {
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            } else {
                SetInLodView(true);
            }
        }

        // The mask is applied on every enabled call, not only when the threshold changes.
        if (newLod.flod < k_HideLod) {
            CameraUtils.Instance.RemoveMenuMask(8);
        } else {
            CameraUtils.Instance.AddMenuMask(8);
        }

        // The flag is left true after each call, so the visibility branch runs on every enabled
        // update, not only when a threshold changes.
        isNeedUpdateOnce = true;
    }
}
