/*
 * Shows a pooled monster plane at flod 150 or above and hides it below, keeps camera menu mask 8
 * in step with that threshold, and scales the object with camera distance. OnSpawn enables the
 * component, registers the callback and forces a refresh. OnDespawn unregisters the callback and
 * disables the component, and LodUpdate returns early while it is disabled.
 */
using UnityEngine;

public class LodMonsterPlane : LodControlBase {

    public const float k_HideLod = 150f;
    public const float k_AllHideInCity = 310f;

    //参数
    public const float k_ScaleOneHeight = 55f;

    //缩放参数
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_HQfactor_ResShip = 5f;

    private void Awake() {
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

    private void ScaleUpdate(LodInfo newLod) {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        scale = Mathf.Clamp(scale, 1f, 8f);
        // Example: a table scale of 3 stays within the 1 to 8 clamp and becomes 0.6; the final
        // scale always lies between 0.2 and 1.6.
        scale /= 5f;
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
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
        //缩放
        ScaleUpdate(newLod);

        // The flag is set true rather than cleared, so every later enabled call runs the
        // SetInLodView branch as a forced refresh.
        isNeedUpdateOnce = true;
    }
}
