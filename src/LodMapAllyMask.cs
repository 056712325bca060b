/*
 * Hides an ally mask when zoomed out past 300 or when the player is not on their own map. Its
 * marker is resized on every update from the scale table entry registered for height 45.
 */
using UnityEngine;

public class LodMapAllyMask : LodControlBase {
    public const float k_UIMapHideCityLod = 300f;
    private const float k_UISuperMineScaleOneHeight = 45f;

    public float curFlod;

    MapAllyMask com;
    void Awake()
    {
        com = GetComponent<MapAllyMask>();
        CameraUtils.Instance.AddDisToScaleDic(k_UISuperMineScaleOneHeight);
    }

    public override void LodUpdate( LodInfo oldLod, LodInfo newLod )
    {
        var changed = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_UIMapHideCityLod ) || isNeedUpdateOnce;
        if (changed)
        {
            //地图上隐藏
            if (newLod.flod > k_UIMapHideCityLod || !WorldMapMgr.getInstance().isInMyMap())
            {
                m_isInLodView = false;
            }
            else
            {
                m_isInLodView = true;
            }
        }
        UpdateUIMapMarkScale();
        isNeedUpdateOnce = false;
    }

    private void UpdateUIMapMarkScale()
    {
        float ret = CameraUtils.Instance.GetScaleFromDic(k_UISuperMineScaleOneHeight);
        
        // Example: a table value of 6 gives 0.4, placing the base at y -2.4 and passing 0.28 to
        // SetScale; results are clamped to 0.12..1.5.
        ret /= 15f;
        float scale = Mathf.Clamp(ret, 0.12f, 1.5f);
        // Scaling is skipped while the camera is at 45 or closer, leaving the last applied size in
        // place.
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            var tran = com.m_base.transform;
            tran.localScale = new Vector3(scale, scale, scale);
            tran.localPosition = new Vector3(0, -6* scale, 0);
            com.SetScale(scale - 0.12f);
        }
    }
}
