/*
 * Decides whether a pooled troop icon appears on the minimap and rescales it with the camera.
 * While spawned it receives LodUpdate callbacks. Visibility is re-evaluated when IsLodChanged
 * reports a change against 176, 170 or 160, or when a refresh is pending, using the troop line
 * type and static flag from MiniMapIconTroop. Scaling runs on every callback regardless of the
 * guard.
 */
using UnityEngine;

public class LodMiniMapTroop : LodControlBase {

    public const float k_ShowMiniMapBaseLodMin = 176f;
    public const float k_ShowMiniMapBaseLodMinLevel2 = 170f;
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160f;
    //参数
    public const float k_CityNameScaleOneHeight = 30f;


    private MiniMapIconTroop iconCom;
    private float m_selfShowFlod;

    private void Awake() {
        iconCom = GetComponent<MiniMapIconTroop>();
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
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMin)
        || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel2)
        || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel3);
        if (isNeedUpdateOnce || needUpdate) {
            if (newLod.flod > k_ShowMiniMapBaseLodMin) {
                m_isInLodView = false;
            } else if (newLod.flod < k_ShowMiniMapBaseLodMinLevel3 && iconCom.GetTroopLineType() != 2) {
                // Below 160 only troops whose line type is 2 remain eligible; every other type is
                // hidden.
                m_isInLodView = false;
            } else if (iconCom.GetTroopLineType() == 2 && iconCom.isStatic 
                                                       && newLod.flod > MiniMapMgr.GetShowFlodByPointType(iconCom.pointType)) {
                // A static line-type-2 troop shows only while flod is at or below the value
                // MiniMapMgr returns for its point type, while a non-static one shows at any flod
                // up to 176.
                m_isInLodView = false;
            } else {
                m_isInLodView = true;
            }
        }
        // The scale is the camera scale registered for height 30 divided by 16; for example, a
        // value of 8 gives an icon scale of 0.5.
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);
        scale /= 16f;
        iconCom.SetScale(scale);
        isNeedUpdateOnce = false;
    }
}
