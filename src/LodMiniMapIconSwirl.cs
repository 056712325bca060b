/*
 * Sorts a pooled swirl icon into three zoom bands: above 176 it is hidden, from above 160 up to
 * 176 it is shown with its swirl, and at 160 or below it is shown without the swirl. Spawn
 * registers the LodUpdate callback and forces a refresh, and despawn unregisters it.
 */
using UnityEngine;

public class LodMiniMapIconSwirl : LodControlBase {
    public const float k_ShowMiniMapBaseLodMin = 176f;
    public const float k_ShowMiniMapBaseLodMinLevel2 = 170f;
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160f;


    private MiniMapBaseIcon iconCom;
    private float m_selfShowFlod;


    private void Awake() {
        iconCom = GetComponent<MiniMapBaseIcon>();
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new System.EventHandler(OnSpawn);
        poolObject.Despawned += new System.EventHandler(OnDespawn);
    }

    public void OnSpawn(object sender, System.EventArgs e) {
        // Forcing the next LodUpdate to apply the bands means a reused icon's visibility and swirl
        // are recomputed on the first callback, rather than waiting for a threshold change.
        isNeedUpdateOnce = true;
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, System.EventArgs e) {
        RemoveLodUpdateCallback();
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        // A change against any of the three thresholds triggers re-evaluation; 170 plays no part
        // in the branches below but still causes one.
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMin)
        || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel2)
        || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel3);
        if (isNeedUpdateOnce || needUpdate) {
            // Above 176 the icon is out of view.
            if (newLod.flod > k_ShowMiniMapBaseLodMin) {
                m_isInLodView = false;
            }
            else if (newLod.flod > k_ShowMiniMapBaseLodMinLevel3) {
                // Example: flod 165 is not above 176 but is above 160, so the swirl is shown; at
                // exactly 160 the next branch hides it.
                iconCom.SetSwirlShow(true);
                m_isInLodView = true;
            }
            else {
                iconCom.SetSwirlShow(false);
                m_isInLodView = true;
            }
        }

        isNeedUpdateOnce = false;
    }
}
