/*
 * Decides whether a pooled troop-info icon shows on the minimap and whether its text and info bar
 * appear. Spawn registers the callback and forces a refresh, and despawn unregisters it.
 * Re-evaluation happens when IsLodChanged reports a change against 176, 170 or 160, or when the
 * refresh flag is set. Icons at the current role's position, or ones that must always show, follow
 * their own rules.
 */
using UnityEngine;

public class LodMiniMapIconTroopInfo : LodControlBase {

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
        isNeedUpdateOnce = true;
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
            // An icon counts as self when it sits at the current role's position or
            // IsNeedAlwaysShow returns true; self icons skip the per-point-type minimum below.
            bool isSelf = iconCom.pos == RoleMgr.CurrentRole.pos || iconCom.IsNeedAlwaysShow();

            if (newLod.flod > k_ShowMiniMapBaseLodMin) {
                // keep the current visibility
            } else if (isSelf && !WorldMapMgr.getInstance().isInMyMap()) {
                // Self icons are hidden whenever WorldMapMgr.isInMyMap() returns false, whatever
                // the zoom.
                m_isInLodView = false;
            }
            else if (newLod.flod < MiniMapMgr.GetShowFlodByPointType(iconCom.pointType) && !isSelf) {
                // Non-self icons hide below the show value MiniMapMgr returns for their point
                // type; for example, with a value of 165, flod 162 hides the icon.
                m_isInLodView = false;
            }
            else {
                // Text and info bar show only above 170: flod 173 shows both, while flod 168
                // leaves the icon visible with both hidden.
                iconCom.SetTxtShow(newLod.flod > k_ShowMiniMapBaseLodMinLevel2);
                iconCom.SetInfoBar(newLod.flod > k_ShowMiniMapBaseLodMinLevel2);
                iconCom.SetMiniMapInfoBar();
                m_isInLodView = true;
            }
        }
        isNeedUpdateOnce = false;
    }
}
