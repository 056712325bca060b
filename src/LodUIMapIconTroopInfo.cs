/*
 * Shows a troop info icon while flod is below 176 and its UI reports needShow, and scales the
 * troop logo's parent with camera distance. The height 30 registered in OnEnable is looked up and
 * doubled. It is applied only while the camera is farther away than 30.
 */
using UnityEngine;

public class LodUIMapIconTroopInfo : LodControlBase
{
    public const float k_UIMapHideLod = 176.0f;

    //资源缩放
    const float k_UIScaleOneHeight = 30.0f;

    public float curFlod = 0;
    private UIMapIconTroopInfo m_ui = null;


    public UIMapIconTroopInfo uiMap
    {
        get
        {
            if (m_ui == null)
                m_ui = transform.GetComponent<UIMapIconTroopInfo>();
            return m_ui;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_UIMapHideLod) || isNeedUpdateOnce;
        if (newLod.flod < k_UIMapHideLod&& uiMap.needShow)
        {
            m_isInLodView = true;
        }
        else
        {
            m_isInLodView = false;
        }

        UpdateUIScale();
        isNeedUpdateOnce = false;
    }

    void UpdateUIScale()
    {
        float fScale = CameraUtils.Instance.GetScaleFromDic(k_UIScaleOneHeight);
        // Dividing by 0.5 doubles the value: a lookup of 1.5 yields a scale of 3.
        fScale = fScale / (0.5f / 1f);

        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UIScaleOneHeight)
        {
            uiMap.TroopLogo.transform.parent.localScale = new Vector3(fScale, fScale, fScale);
        }

    }

    private void OnEnable()
    {
        CameraUtils.Instance.AddDisToScaleDic(k_UIScaleOneHeight);
    }

}
