/*
 * Keeps a city popup UI sized to camera distance and removes it when its target is gone. This
 * covers resource, embassy and unknown-point popups, the none, scout and union-help types, and pet
 * exploration. For each, LodUpdate removes the popup's entry from UIManager's CityUITrans by
 * buildingDbid and destroys itself if the target transform is null. It marks itself out of view
 * when the target is inactive, and for pet popups also outside the City LOD state. It then scales
 * by the CameraUtils value for height 21. Other UI types are left untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class LodUICity : LodControlBase {
    public const float k_CityResPopOneHeight = 21.0f;

	private UICity m_ui = null;

	public UICity uiCity
	{
		get 
		{
			if(m_ui == null)
				m_ui = transform.GetComponent<UICity>();
			return m_ui;
		}
	}
	/// <summary>
	/// Registers the height 21 that LodUpdate later queries with GetScaleFromDic.
	/// </summary>
	private void Awake()
	{
        CameraUtils.Instance.AddDisToScaleDic(k_CityResPopOneHeight);
	}

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
		if (uiCity.uiType == UIType.cityRes || uiCity.uiType == UIType.cityEmbassy || uiCity.uiType == UIType.UnknowMapPoint) {
			Transform target = uiCity.targetTransform;
            if (target == null)
            {  //删除无效资源UI
                UIManager.GetInstance().CityUITrans.Remove(uiCity.buildingDbid);
                GameObject.Destroy(gameObject);
                return;
            
            }
			// This only ever clears the in-view flag; nothing in this method sets it back to true.
			if(!target.gameObject.activeSelf)
				m_isInLodView = false;

	        // A dictionary value of 0.5 is clamped to 1, giving 1 / 9.091, about 0.11, at a
	        // BuildingPopScale of 1. The cap at 8 gives about 0.88.
	        float res = CameraUtils.Instance.GetScaleFromDic(k_CityResPopOneHeight);
	        res = Mathf.Clamp(res, 1.0f, 8.0f);
	        res = res / 9.091f * CityTileConfig.BuildingPopScale;//CityTileConfig.BuildingPopScale为了调节城市资源弹框大小，值要设置为1.0，修改调整预制上的值
	        transform.localScale = new Vector3(res, res, res );
		}
        else if (uiCity.uiType == UIType.none
            || uiCity.uiType == UIType.scoutBuild
            || uiCity.uiType == UIType.UnionHelp)
        {//采集点 野蛮人 采集倒计时 联盟帮助
			Transform target = uiCity.targetTransform;
			if(target == null)
            {
                UIManager.GetInstance().CityUITrans.Remove(uiCity.buildingDbid);
				GameObject.Destroy(gameObject);
				return;
			}

			if( !target.gameObject.activeSelf ) {
                m_isInLodView = false;
			}

			float res = CameraUtils.Instance.GetScaleFromDic(k_CityResPopOneHeight);
			res = Mathf.Clamp(res, 1.0f, 8.0f);
			res = res / 9.091f * CityTileConfig.BuildingPopScale;//CityTileConfig.BuildingPopScale为了调节城市资源弹框大小，值要设置为1.0，修改调整预制上的值
			transform.localScale = new Vector3(res, res, res );
		}
        else if (uiCity.uiType == UIType.petBuild)
        {//宠物探索
            Transform target = uiCity.targetTransform;
            if (target == null)
            {
                UIManager.GetInstance().CityUITrans.Remove(uiCity.buildingDbid);
                GameObject.Destroy(gameObject);
                return;
            }

            // Pet popups are also taken out of view whenever the main camera's LOD state is not
            // City.
            if (!target.gameObject.activeSelf || MainCameraController.Instance.curLodInfo.lodState != ELodState.City)
            {
                m_isInLodView = false;
            }

            float res = CameraUtils.Instance.GetScaleFromDic(k_CityResPopOneHeight);
            res = Mathf.Clamp(res, 1.0f, 8.0f);
            res = res / 9.091f * CityTileConfig.BuildingPopScale;//CityTileConfig.BuildingPopScale为了调节城市资源弹框大小，值要设置为1.0，修改调整预制上的值
            transform.localScale = new Vector3(res, res, res);
        }
    }
}
