/*
 * Hides a trade pet below a flod of 150, shows it at or above, and scales it with camera distance.
 * The scale is the CameraUtils value for height 24 clamped to 1..8 and then divided by 0.5, so it
 * ranges from 2 to 16.
 */
using UnityEngine;

public class LodTradePet : LodControlBase {
    public const float k_HideLod = 150.0f;
    public const float k_AllHideInCity = 310.0f;
    public const float k_ScaleOneHeight = 55.0f;
    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_TradePet = 0.5f;

    void Awake() {
        isNeedUpdateOnce = true;
    }
    private void ScaleUpdate(LodInfo newLod) {
        float res = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        res = Mathf.Clamp(res, 1.0f, 8.0f);
        res = res / k_HQfactor_TradePet;
        transform.localScale = new Vector3(res, res, res);
    }
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!enabled) return;
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (isLodChange) {
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            }
            else {
                SetInLodView(true);
            }
        }
        ScaleUpdate(newLod);
        // Set back to true, so every call takes the forced path and reapplies the view state, not
        // only when 150 is crossed.
        isNeedUpdateOnce = true;
    }
}
