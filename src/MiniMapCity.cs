/*
 * Shows troop icons around a city on the minimap. SetAllHeroIcon matches the allHeroIcon slots
 * against NewMiniMapMgr's hero list, creates icon objects from UIManager when needed, and hides,
 * places or tracks each one. Moving troops go into a dictionary, and Update moves their icons to
 * the troop positions every frame. ReSetTroopObj must allocate the slot array before any icon
 * call.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMapCity : MonoBehaviour
{
    public const float k_CityNameScaleOneHeight = 30;
    public GameObject objBase;
    public GameObject[] allHeroIcon;
    private float scale;
    /// <summary>
    /// Set by SetAllHeroIcon once a moving troop is registered; from then on Update re-syncs the
    /// tracked icons every frame.
    /// </summary>
    bool needUpdateHeroInfo = false;
    public List<heroInfo> allHeroInfoList;
    /// <summary>
    /// Maps slot index to hero for moving troops; rebuilt on every SetAllHeroIcon call.
    /// </summary>
    Dictionary<int,heroInfo> allNeedUpdateHeroIcon;
 
    void Start()
    {
        scale = objBase.transform.localScale.x;
    }
    public void SetPos(int tilePos)
    {
        int _x = 0;
        int _y = 0;
        // Decodes the packed tile key into grid x and y, then places the city on the ground plane
        // with the map's y as world z.
        WorldMapConfig.DecMapKey(tilePos, out _x, out _y);
        Vector2 _pos = WorldMapConfig.CoordinateToPos(_x, _y);

        gameObject.transform.position = new Vector3(_pos.x, 0, _pos.y);
    }

    void Update()
    {
        if (needUpdateHeroInfo)
        {
            updateAllHeroIcon();
        }

        SetScale();
    }

    void SetScale()
    {
    }

    public void CreateTroopObj(int i)
    {
        // Only empty slots fetch an object, and a null result is stored as is, so that slot is
        // tried again next call; a new object's logo and state are reset first.
        if (allHeroIcon[i] == null)
        {
             GameObject obj = UIManager.GetInstance().GetMapTroopInfoUIObj();
             if (obj != null)
             {
                 UIMapIconTroopInfo uiMiniTroopInfo = obj.GetComponent<UIMapIconTroopInfo>();

                 if (uiMiniTroopInfo != null)
                 {
                     uiMiniTroopInfo.SetTroopLogo(string.Empty,false);
                     uiMiniTroopInfo.SetTroopStateLogo(0);
                 }
             }
           
            allHeroIcon[i] = obj;
        }
    }

    public GameObject GetTroopObj(int i)
    {
        CreateTroopObj(i);
        return allHeroIcon[i];
    }

    public void ReSetTroopObj()
    {
        // Replaces the array with ten empty slots, which caps the icons at ten heroes; the objects
        // held before are dropped from the array but not released here.
        allHeroIcon = new GameObject[10];
    }

    public void SetHeroIcon()
    {
        allHeroInfoList = NewMiniMapMgr.Instance.allHeroInfoList;
        SetAllHeroIcon();
    }

    public void SetAllHeroIcon()
    {
        allNeedUpdateHeroIcon = new Dictionary<int, heroInfo>();
        for (int i = 0; i < allHeroIcon.Length; i++)
        {
            // Slots past the hero list, or every slot when isInMyMap is false, are hidden if they
            // already hold an object; empty slots stay empty.
            if (i >= allHeroInfoList.Count || !WorldMapMgr.getInstance().isInMyMap())
            {
                if (allHeroIcon[i] != null)
                {
                    GameObject TroopIconObj = GetTroopObj(i);
                    TroopIconObj.SetActive(false);

                    UIMapIconTroopInfo uiTroopInfo = TroopIconObj.GetComponent<UIMapIconTroopInfo>();
                    uiTroopInfo.SetTroopIconShow(false);
                    uiTroopInfo.SetUIShow(false);
                }
                continue;
            }
            heroInfo heroinfo = allHeroInfoList[i];
            // The hero at the current role's own position gets no icon.
            if (heroinfo.posKey == RoleMgr.CurrentRole.pos)
            {
                GameObject TroopIconObj = GetTroopObj(i);
                TroopIconObj.SetActive(false);

                UIMapIconTroopInfo uiTroopInfo = TroopIconObj.GetComponent<UIMapIconTroopInfo>();
                uiTroopInfo.SetTroopIconShow(false);
                uiTroopInfo.SetUIShow(false);

                continue;
            }

            GameObject TroopObj = GetTroopObj(i);
            UIMapIconTroopInfo uiMapIconTroopInfo = TroopObj.GetComponent<UIMapIconTroopInfo>();
            uiMapIconTroopInfo.SetTroopLogo(heroinfo.icon,heroinfo.isSquareIcon);
            uiMapIconTroopInfo.SetTroopStateLogo(heroinfo.state);
            uiMapIconTroopInfo.SetPointType(heroinfo.pointType);

            TroopObj.SetActive(true);
            uiMapIconTroopInfo.SetUIShow(true);
            heroInfo info = allHeroInfoList[i];
            // isStatic 1 pins the icon to the hero's tile; any other hero is a moving troop whose
            // icon follows the Troop found by its march id.
            if (info.isStatic == 1)
            {

                uiMapIconTroopInfo.SetTroopIconShow(true);
                Vector2 _pos = WorldMapConfig.CoordinateToPos(heroinfo.posKey);
                uiMapIconTroopInfo.SetLogoPos(new Vector3(_pos.x, 0, _pos.y));

            }
            else
            {
                uiMapIconTroopInfo.SetTroopIconShow(false);
                needUpdateHeroInfo = true;
                allNeedUpdateHeroIcon.Add(i,allHeroInfoList[i]);
                Troop troop = WorldMapMgr.getInstance().FindTroopByMarchId(allHeroInfoList[i].marchId);
                if (troop != null)
                {
                    TroopObj.transform.position = troop.transform.position;
                    List<TroopLine> _troopLines = troop.GetComponent<Troop>().troopLines;
                    for (int j = 0; j < _troopLines.Count; j++)
                    {
                        
                        GameObject goLine = _troopLines[j].gameObject;
                        // Troop lines and their direct children go on the TroopLine layer; deeper
                        // descendants keep their layer.
                        goLine.layer = LayerMask.NameToLayer("TroopLine");

                        Transform _lineTrans = goLine.transform;
                        for (int k = 0; k < _lineTrans.childCount; k++)
                        {
                            _lineTrans.GetChild(k).gameObject.layer = LayerMask.NameToLayer("TroopLine");
                        }
                    }
                }
            }
        }
    }

    public void updateAllHeroIcon()
    {
            // An icon whose troop cannot be found stays where it was.
            foreach (var item in allNeedUpdateHeroIcon)
            {
                Troop troop = WorldMapMgr.getInstance().FindTroopByMarchId(item.Value.marchId);
                if (troop != null)
                {
                    GameObject TroopObj = GetTroopObj(item.Key);
                    TroopObj.transform.position = troop.transform.position;
                }
            }
    }
}
