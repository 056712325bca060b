/*
 * Marks a member-city minimap icon as in view only at flod 160 or below. Visibility is
 * re-evaluated when IsLodChanged reports a change against 160 or a one-shot refresh is pending,
 * while the icon's scale is taken from MiniMapMgr.GetNewIconScale on every call.
 */
using UnityEngine;

public class LodMiniMapIconMemberCity : LodControlBase {

    public const float k_ShowMiniMapBaseLodMin = 176f;
    public const float k_ShowMiniMapBaseLodMinLevel2 = 170f;
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160f;


    private MiniMapBaseIcon iconCom;
    private float m_selfShowFlod;

    private void Awake() {
        iconCom = GetComponent<MiniMapBaseIcon>();
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel3);
        if (isNeedUpdateOnce || needUpdate) {
            if (newLod.flod > k_ShowMiniMapBaseLodMinLevel3) {
                m_isInLodView = false;
            }
            else {
                m_isInLodView = true;
            }
        }
        isNeedUpdateOnce = false;
        // This runs outside the guard, so zooming within one band still rescales the icon.
        iconCom.SetScale(MiniMapMgr.GetNewIconScale(newLod));
    }
}
