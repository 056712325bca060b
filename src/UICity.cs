/*
 * Holds the pop object attached to one building and forwards show, hide, data and collect calls to
 * the UICityPopBase subclasses found on it. Showing marks the LodUICity component as in view,
 * activates this object, then plays the pop's show animation and passes the pop to CoroutineMgr.
 * The collect and visibility calls act only when the building's dbid is a key in
 * UIManager.CityUITrans.
 */
using UnityEngine;


// UI挂在建筑上UI的容器
// 承载建筑Pop UI

public class UICity : MonoBehaviour
{
    public long buildingDbid;
    public UIType uiType;
    public Transform targetTransform;
    public Transform PopTrans; //建筑2d
    UICityPopBase uiPopBase;

    /// <summary>
    /// Caches the component found on PopTrans. It returns null while PopTrans is unset, and a
    /// missing component is looked up again on the next read.
    /// </summary>
    public UICityPopBase UIPopBase
    {
        get
        {
            if (PopTrans == null)
            {
                return null;
            }
            if (uiPopBase == null)
            {
                uiPopBase = PopTrans.GetComponent<UICityPopBase>();
            }
            return uiPopBase;
        }
    }

    /// <summary>
    /// A null popArg is ignored. The component is fetched directly each call rather than through
    /// the cached UIPopBase.
    /// </summary>
    public void InitPop(string popArg)
    {
        if (popArg != null)
        {
            PopTrans.GetComponent<UICityPopBase>().InitPop(popArg);
        }
    }

    public void UpdateExtraInfo(string extraArg)
    {
        if (extraArg != null)
        {
            PopTrans.GetComponent<UICityPopBase>().UpdateExtraInfo(extraArg);
        }
    }

    public void ShowWithAnimation()
    {
        GetComponent<LodUICity>().SetInLodView(true);
        gameObject.SetActive(true);
        if (UIPopBase != null)
        {
            UIPopBase.ShowWithAnimation();
            // Runs only once the show animation has started, so CoroutineMgr receives a pop that
            // is already playing.
            CoroutineMgr.GetInstance().WaitForCityResShowPlayEnd( UIPopBase );
        }
    }

    /// <summary>
    /// Requires PopTrans to carry a UICityPopBase, because the property result is dereferenced
    /// directly.
    /// </summary>
    public float GetHideAnimLenth()
    {
        return UIPopBase.GetHideAnimLenth();
    }

    /// <summary>
    /// buildingDbID is used only for the CityUITrans lookup. The count is set only when the pop is
    /// a UICityPopCityRes, but the hide animation plays for any pop.
    /// </summary>
    public void CollectResBoom(long buildingDbID, int collectNum)
    {
        if (UIManager.GetInstance().CityUITrans.ContainsKey(buildingDbID))
        {
            if (PopTrans != null)
            {
                UICityPopCityRes cityResUI = PopTrans.GetComponent<UICityPopCityRes>();
                if (cityResUI != null)
                {
                    cityResUI.SetCollectNum(collectNum);
                }
            }
            if (UIPopBase != null)
            {
                UIPopBase.HideWithAnimation();
            }
        }
    }

    public void SetShowCityResUI(string name)
    {
        PopTrans.GetComponent<UICityPopCityRes>().SetShowCityResUI(name);
    }

    public void CloseCityResCollider()
    {
        PopTrans.GetComponent<UICityPopCityRes>().CloseCityResCollider();
    }

    /// <summary>
    /// Same flow as CollectResBoom, but it requires PopTrans to carry a UICityPopCollectShip.
    /// </summary>
    public void CollectShipBoom(long buildingDbID, int collectNum)
    {
        if (UIManager.GetInstance().CityUITrans.ContainsKey(buildingDbID))
        {
            PopTrans.GetComponent<UICityPopCollectShip>().SetCollectNum(collectNum);
            UIPopBase.HideWithAnimation();
        }
    }

    public void SetShowCollectShipUI(string soldierID)
    {
        PopTrans.GetComponent<UICityPopCollectShip>().SetShowCollectShipUI(soldierID);

    }
    public void CloseCollectShipCollider()
    {
        PopTrans.GetComponent<UICityPopCollectShip>().CloseCityResCollider();
    }

    public void SetBuildingPopShow(long buildingDbID, bool isShow)
    {
        if (UIManager.GetInstance().CityUITrans.ContainsKey(buildingDbID))
        {
            PopTrans.gameObject.SetActive(isShow);
        }
    }
}
