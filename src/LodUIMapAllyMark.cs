/*
 * Shows an ally mark popup whenever its UI has a mark effect object, and scales and lifts it with
 * camera distance. The height 45 registered in Awake is looked up on each update. It is clamped to
 * 1.8..30 for m_base's scale, and separately to 1.8..24.5 for the vertical offset.
 */
using UnityEngine;

public class LodUIMapAllyMark : LodControlBase
{
    public const float k_UIMapdHideMinimapLod = 150.0f;
    public const float k_UIMapHideCityLod = 300.0f;
    public const float k_UIMapHideFortLod = 176.0f;

    //大洋海战点
    public const float k_OceanPointHideLowLod = 193.5f;
    //大洋海战点缩放h
    const float k_UISuperMineScaleOneHeight = 45.0f;

    public float curFlod = 0;
    private UIMapAllyMarkDescriptionPop m_ui = null;


    public UIMapAllyMarkDescriptionPop uiMap
    {
        get
        {
            if (m_ui == null)
                m_ui = transform.GetComponent<UIMapAllyMarkDescriptionPop>();
            return m_ui;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_UIMapHideCityLod) || isNeedUpdateOnce;
        // Visibility depends only on markEffectObj; flod is not consulted.
        if ( uiMap.markEffectObj != null)
        {
            m_isInLodView = true;
        }
        else
        {
            m_isInLodView = false;
        }

        UpdateUIMapMarkScale();
        isNeedUpdateOnce = false;
    }
    private void UpdateUIOceanPointScale()
    {
        float res = CameraUtils.Instance.GetScaleFromDic(k_UISuperMineScaleOneHeight);
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            transform.localScale = new Vector3(res, res, res);
        }
    }

    private void UpdateUIMapMarkScale()
    {
        float res = CameraUtils.Instance.GetScaleFromDic(k_UISuperMineScaleOneHeight);
        res = Mathf.Clamp(res, 1.8f, 30.0f);
        float spaceRes = Mathf.Clamp(res, 1.8f, 24.5f);
        // Applied only beyond a camera distance of 45. The height is GetOffsetY plus 1 plus 2.67
        // per unit of spaceRes above 1.8. At a spaceRes of 3.8 that is 1 + 5.34 = 6.34 above the
        // offset, and the 24.5 cap limits it to about 61.6.
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            uiMap.m_base.transform.localScale = new Vector3(res, res, res);
            // 旗子规格 2.5米
            this.transform.position = new Vector3(this.transform.position.x, this.uiMap.GetOffsetY() +  (1 + 267 * 0.01f * (spaceRes - 1.8f)), this.transform.position.z);//每增加1，变化2.67
        }
    }

    private void Awake()
    {
        CameraUtils.Instance.AddDisToScaleDic(k_UISuperMineScaleOneHeight);
    }
}
