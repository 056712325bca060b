/*
 * Shows an alliance info popup while it has a parent transform and flod is below 176, and scales
 * its m_base by camera distance. LodUpdate sets the view flag on every call, not only on threshold
 * changes. Scaling uses the height-45 value clamped to 1.8..30 and is applied only while the
 * camera distance exceeds 45.
 */
using UnityEngine;

public class LodUIMapAllianceInfoPop : LodControlBase {
    public const float k_HideLod = 176.0f;
  
    //大洋海战点缩放h
    const float k_UISuperMineScaleOneHeight = 45.0f;

    public float curFlod = 0;
    private UIMapAllianceInfoPop m_ui = null;


    public UIMapAllianceInfoPop uiMap {
        get {
            if (m_ui == null)
                m_ui = transform.GetComponent<UIMapAllianceInfoPop>();
            return m_ui;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {

        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;

        // Example: a flod of 170 with a parent shows the popup, while 180 or a missing parent
        // hides it.
        if (uiMap.m_transformParent != null && newLod.flod < k_HideLod)
        {
            m_isInLodView = true;
        }
        else {
            m_isInLodView = false;
        }
        UpdateUIMapScale();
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

    /// <summary>
    /// Example: a dictionary value of 40 clamps to 30, so m_base is scaled by 30 on each axis; a
    /// value of 1 is raised to 1.8.
    /// </summary>
    private void UpdateUIMapScale()
    {
        float res = CameraUtils.Instance.GetScaleFromDic(k_UISuperMineScaleOneHeight);
        res = Mathf.Clamp(res, 1.8f, 30.0f);
        float spaceRes = Mathf.Clamp(res, 1.8f, 24.5f);
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            uiMap.m_base.transform.localScale = new Vector3(res, res, res);

        }
    }

    private void OnEnable()
    {
        CameraUtils.Instance.AddDisToScaleDic(k_UISuperMineScaleOneHeight);
    }

}
