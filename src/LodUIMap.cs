/*
 * Decides per UIMap type whether a map UI element is in the LOD view, and rescales some of them by
 * camera distance. Supermine, tower and fort elements show between 176 and 300. Map marks show at
 * 300 or below, ocean points between 176 and 220, and march progress bars from 176 upward.
 * Point-type elements follow whether their target is active in the hierarchy. Threshold checks run
 * only when IsLodChanged reports a change or isNeedUpdateOnce is set. OnEnable registers the
 * height 45 that both scaling helpers look up.
 */
using UnityEngine;

public class LodUIMap : LodControlBase {
    public const float k_UIMapdHideMinimapLod = 176.0f;
    public const float k_UIMapHideCityLod = 300.0f;
    public const float k_UIMapHideFortLod = 176.0f;

    //大洋海战点
    public const float k_OceanPointHideLowLod = 176.0f;
    //大洋海战点缩放h
    const float k_UISuperMineScaleOneHeight = 45.0f;

	public float curFlod = 0;
	private UIMap m_ui = null;
	

	public UIMap uiMap
	{
		get 
		{
			if(m_ui == null)
				m_ui = transform.GetComponent<UIMap>();
			return m_ui;
		}
	}

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
		// Shown while 176 <= flod <= 300: a flod of 250 shows the element, while 320 or 150 hides
		// it.
		if( uiMap.uiType == UIType.superMine || uiMap.uiType == UIType.bTower ) {
			bool isLodChange1 = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_UIMapdHideMinimapLod ) || isNeedUpdateOnce;
			bool isLodChange2 = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_UIMapHideCityLod ) || isNeedUpdateOnce;
			if (isLodChange1 || isLodChange2) {
				if (newLod.flod > k_UIMapHideCityLod || newLod.flod < k_UIMapdHideMinimapLod  ) {
					m_isInLodView = false;
				}
				else {
					m_isInLodView = true;
				}
			}
            UpdateUIOceanPointScale();
            isNeedUpdateOnce = false;
		}
		else if(uiMap.uiType == UIType.fort){
			bool isLodChange1 = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_UIMapdHideMinimapLod ) || isNeedUpdateOnce;
			bool isLodChange2 = CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_UIMapHideCityLod ) || isNeedUpdateOnce;
			if (isLodChange1 || isLodChange2) {
				if (newLod.flod > k_UIMapHideCityLod || newLod.flod < k_UIMapdHideMinimapLod) {
					m_isInLodView = false;
				}
				else {
					m_isInLodView = true;
				}
			}
            UpdateUIOceanPointScale();
            isNeedUpdateOnce = false;
		}
        else if (uiMap.uiType == UIType.none || uiMap.uiType == UIType.petBuild || uiMap.uiType == UIType.scoutBuild) {//采集点 探测距离 宠物探索
			// No threshold here: visibility tracks the target's activeInHierarchy on every call.
			// Nothing changes when there is no target, and isNeedUpdateOnce is left as it is.
			if( uiMap.targetTransform ) {

				GameObject go = uiMap.targetTransform.gameObject;
				if(go.activeInHierarchy) {
					m_isInLodView = true;
				}
				else {
					m_isInLodView = false;
				}
			}
		}
        else if (uiMap.uiType == UIType.mapMark)
        {//地图旗子
            bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_UIMapHideCityLod) || isNeedUpdateOnce;
            if (isLodChange)
            {
                if (newLod.flod > k_UIMapHideCityLod)
                {
                    m_isInLodView = false;
                }
                else {
                    m_isInLodView = true;
                }
            }
            UpdateUIMapMarkScale();
            isNeedUpdateOnce = false;
        }
        else if (uiMap.uiType == UIType.oceanPoint) {//大洋海战点界面
            // A flod of 200 shows the ocean point, and 230 or 170 hides it.
            bool isLodChange1 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_OceanPointHideLowLod) || isNeedUpdateOnce;
            bool isLodChange2 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220.0f) || isNeedUpdateOnce;
            if (isLodChange1 || isLodChange2) {
                if (newLod.flod > 220.0f || newLod.flod < k_OceanPointHideLowLod) {
                    m_isInLodView = false;
                }
                else {
                    m_isInLodView = true;
                }
            }
            isNeedUpdateOnce = false;
        }
        else if (uiMap.uiType == UIType.marchProgressBar)
        {//行军攻击进度条
            // Only the 176 crossing affects visibility for progress bars.
            bool isLodChange1 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_OceanPointHideLowLod) || isNeedUpdateOnce;
            bool isLodChange2 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220.0f) || isNeedUpdateOnce;
            if (isLodChange1)
            {
                if (newLod.flod < k_OceanPointHideLowLod)
                {
                    m_isInLodView = false;
                }
                else
                {
                    m_isInLodView = true;
                }
            }

            // Above 220 the flod is recorded in curFlod, which otherwise keeps its last value.
            if (newLod.flod > 220.0f)
            {
                curFlod = newLod.flod;
            }
            isNeedUpdateOnce = false;
        }

    }
    /// <summary>
    /// Applies the height-45 scale only while the camera distance exceeds 45. Closer in, the last
    /// scale set stays.
    /// </summary>
    private void UpdateUIOceanPointScale()
    {
        float res = CameraUtils.Instance.GetScaleFromDic( k_UISuperMineScaleOneHeight );
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            transform.localScale = new Vector3(res, res, res);
        }
    }

    /// <summary>
    /// Same distance condition, and the mark is also lowered below the UI's offset Y by 0.05 per
    /// unit of scale: at a scale of 4 it sits 0.2 below. This reads m_ui directly, which LodUpdate
    /// has already filled through uiMap.
    /// </summary>
    private void UpdateUIMapMarkScale()
    {
        float res = CameraUtils.Instance.GetScaleFromDic( k_UISuperMineScaleOneHeight );
        if (CameraUtils.Instance.CameraCtr.curCameraDis > k_UISuperMineScaleOneHeight)
        {
            transform.localScale = new Vector3(res, res, res);
            // 旗子规格 2.5米
            this.transform.position = new Vector3(this.transform.position.x, this.m_ui.GetOffsetY() - 0.05f * res, this.transform.position.z);
        }
    }

    private void OnEnable()
    {
        CameraUtils.Instance.AddDisToScaleDic( k_UISuperMineScaleOneHeight );
    }
}
