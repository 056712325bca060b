/*
 * A lazily created singleton that builds the world map's and city's in-world UI. Every object it
 * makes hangs under one canvas root that survives scene loads, and the two battle info bar roots
 * are created under that root on first request. Pop-ups are new instances of prefabs from the
 * "WorldMapUI" bundle. A city pop is a named pop placed inside a UICity container, which is bound
 * to a building by its dbID. HandleTipPop stores these containers in CityUITrans, and the hide,
 * show and update methods act only on entries already there. Sprites are loaded from Resources and
 * cached by name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3D-placed UI: the canvas root, the map pop-ups taken from the "WorldMapUI" bundle, the
/// city pops over buildings (kept by building dbID) and the sprites they show.
/// </summary>
public class UIManager
{
    private const string k_uiGroup = "WorldMapUI";
    private const string k_canvasRootName = "UICanvasRoot";
    private const string k_battleBarRootName = "TroopBattleInfoBarRoot";
    private const string k_battleHighBarRootName = "TroopBattleInfoHighBarRoot";
    private const string k_cityPopContainer = "UICity";

    private static UIManager m_instance;

    //主城建筑上的UI，key为建筑dbID
    public Dictionary<long, Transform> CityUITrans = new Dictionary<long, Transform>();

    //大地图上的标记，key为坐标
    public Dictionary<int, Transform> MapMarksUITrans = new Dictionary<int, Transform>();

    //港口塔的UI，key为坐标
    public Dictionary<int, Transform> BTowerUITrans = new Dictionary<int, Transform>();

    //驻扎点的UI，key为坐标
    public Dictionary<int, Transform> FortUITrans = new Dictionary<int, Transform>();

    public Dictionary<int, Transform> MapChatContents = new Dictionary<int, Transform>();
    public Dictionary<int, Transform> MapSpecialHeathBarContents = new Dictionary<int, Transform>();
    public Dictionary<int, Transform> MiniMapAFUITrans = new Dictionary<int, Transform>();

    public Transform superMineUITrans;

    private GameObject m_canvasRoot;
    private GameObject m_battleBarRoot;
    private GameObject m_battleHighBarRoot;
    private Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public static UIManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UIManager();
        }
        return m_instance;
    }

    public GameObject GetCanvasRoot()
    {
        if (m_canvasRoot == null)
        {
            // Unity's null check is also true once the root has been destroyed, so a destroyed
            // root is rebuilt here. DontDestroyOnLoad keeps the root, and every pop parented to
            // it, alive across scene loads.
            m_canvasRoot = new GameObject(k_canvasRootName);
            Object.DontDestroyOnLoad(m_canvasRoot);
        }
        return m_canvasRoot;
    }

    /// <summary>
    /// The field is passed by ref so that one helper both creates a root and stores it in the
    /// caller's field. Each root is made at most once while it exists, always as a child of the
    /// canvas root.
    /// </summary>
    GameObject GetRoot(ref GameObject root, string name)
    {
        if (root == null)
        {
            root = new GameObject(name);
            root.transform.SetParent(GetCanvasRoot().transform);
        }
        return root;
    }

    public GameObject GetTroopBattleInfoBarRoot()
    {
        return GetRoot(ref m_battleBarRoot, k_battleBarRootName);
    }

    public GameObject GetTroopBattleInfoHighBarRoot()
    {
        return GetRoot(ref m_battleHighBarRoot, k_battleHighBarRootName);
    }

    /// <summary>
    /// A new instance of a pop-up prefab of the UI bundle, under the canvas root; null when the
    /// bundle has no such prefab.
    /// </summary>
    GameObject CreateUIObj(string prefabName)
    {
        // A missing prefab is logged and gives null, so every Get...UIObj method and
        // CreatBuildingPop can return null and callers must check.
        Object prefab = BundleManager.Instance.GetObject(k_uiGroup, prefabName);
        if (prefab == null)
        {
            Debug.LogError("UIManager: no UI prefab " + prefabName);
            return null;
        }

        GameObject obj = Object.Instantiate(prefab) as GameObject;
        // Each new pop starts under the canvas root. A caller may move it elsewhere afterwards, as
        // CreatBuildingPop does with the named pop.
        obj.transform.SetParent(GetCanvasRoot().transform);
        return obj;
    }

    public GameObject GetMapUIObj()
    {
        return CreateUIObj("UIMap");
    }

    public GameObject GetMapMaskUIObj()
    {
        return CreateUIObj("UIMapMark");
    }

    public GameObject GetMapCountdownUIObj()
    {
        return CreateUIObj("UIMapCountdown");
    }

    public GameObject GetMapTroopInfoUIObj()
    {
        return CreateUIObj("UIMapIconTroopInfo");
    }

    public GameObject GetMapLeisurePopObj()
    {
        return CreateUIObj("UIMapLeisurePop");
    }

    public GameObject GetMapChatContentObj()
    {
        return CreateUIObj("UIMapChatContent");
    }

    public GameObject GetMapAllianceInfoUIObj()
    {
        return CreateUIObj("UIMapAllianceInfoPop");
    }

    public GameObject GetMapSpecialHeathBar()
    {
        return CreateUIObj("UIMapSpecialHeathBar");
    }

    /// <summary>
    /// Sprites are read once from Resources ("Sprites/" + name) and kept.
    /// </summary>
    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        // Only successful loads are cached. A name with no sprite is looked up in Resources again
        // on every call and returns null each time.
        if (!m_sprites.TryGetValue(name, out sprite))
        {
            sprite = Resources.Load<Sprite>("Sprites/" + name);
            if (sprite != null)
            {
                m_sprites.Add(name, sprite);
            }
        }
        return sprite;
    }

    /// <summary>
    /// A city pop over a building: the UICity container with the named pop inside. With
    /// needCollider the pop keeps its collider so a tap reaches it.
    /// </summary>
    public GameObject CreatBuildingPop(long dbID, string popName, UIType uiType, bool needCollider)
    {
        GameObject container = CreateUIObj(k_cityPopContainer);
        GameObject pop = CreateUIObj(popName);
        // If either the container or the named pop is missing from the bundle, the whole city pop
        // is given up.
        if (container == null || pop == null)
        {
            return null;
        }

        pop.transform.SetParent(container.transform);
        // The pop's collider is kept but enabled only when needCollider is true. A pop without a
        // collider is left as it is.
        Collider collider = pop.GetComponent<Collider>();
        if (collider != null)
        {
            collider.enabled = needCollider;
        }

        UICity uiCity = container.GetComponent<UICity>();
        // The container prefab may lack a UICity, so one is added. This lets later lookups through
        // CityUITrans rely on GetComponent<UICity>.
        if (uiCity == null)
        {
            uiCity = container.AddComponent<UICity>();
        }
        uiCity.buildingDbid = dbID;
        uiCity.uiType = uiType;
        uiCity.PopTrans = pop.transform;

        GameObject building;
        // If the building is not yet in CityBuildingMgr's list, targetTransform is left unset.
        // HandleTipPop overwrites it with the tip's transform either way.
        if (CityBuildingMgr.getInstance().m_buildingList.TryGetValue(dbID, out building))
        {
            uiCity.targetTransform = building.transform;
        }
        return container;
    }

    public void HideUICityPop(long dbID)
    {
        Transform trans;
        // An unknown dbID, or a pop that has been destroyed, is ignored.
        if (CityUITrans.TryGetValue(dbID, out trans) && trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After a building moved, its pop is shown again and placed once more on the next LOD pass.
    /// </summary>
    public void UpdateUICityPopOnce(long dbID)
    {
        Transform trans;
        if (CityUITrans.TryGetValue(dbID, out trans) && trans != null)
        {
            trans.gameObject.SetActive(true);
            LodUICity lod = trans.GetComponent<LodUICity>();
            if (lod != null)
            {
                lod.isNeedUpdateOnce = true;
            }
        }
    }

    public void SetBuildingPopShow(long dbID, bool isShow)
    {
        Transform trans;
        if (CityUITrans.TryGetValue(dbID, out trans) && trans != null)
        {
            // This assumes the stored transform carries a UICity, which holds for containers made
            // by CreatBuildingPop.
            trans.GetComponent<UICity>().SetBuildingPopShow(dbID, isShow);
        }
    }

    public void SetCollectShipBoom(long dbID, int collectNum)
    {
        Transform trans;
        if (CityUITrans.TryGetValue(dbID, out trans) && trans != null)
        {
            trans.GetComponent<UICity>().CollectShipBoom(dbID, collectNum);
        }
    }

    /// <summary>
    /// Shows a tip as a city pop over its building: the pop is made on first use (named
    /// "UICity" + key1 + "Pop") and given the tip's arguments each time.
    /// </summary>
    void HandleTipPop(MissionTipData data, TipPos tip, UIType uiType)
    {
        long dbID = (long)data.m_dbID;
        Transform trans;
        // A pop is rebuilt when the dbID is absent or its stored pop was destroyed, and the new
        // pop replaces the old entry. For example, key1 "Build" loads the prefab "UICityBuildPop".
        if (!CityUITrans.TryGetValue(dbID, out trans) || trans == null)
        {
            // Tip pops always keep their collider so that a tap reaches them.
            GameObject obj = CreatBuildingPop(dbID, "UICity" + data.m_key1 + "Pop", uiType, true);
            if (obj == null)
            {
                return;
            }
            trans = obj.transform;
            CityUITrans[dbID] = trans;
        }

        tip.ui_MapUI = trans;
        UICity uiCity = trans.GetComponent<UICity>();
        // The pop follows the tip's transform rather than the building's, and the tip records the
        // pop in ui_MapUI.
        uiCity.targetTransform = tip.transform;
        uiCity.InitPop(data.m_args);
        uiCity.UpdateExtraInfo(data.m_extraArg);
        // The pop is activated on every call, so a pop hidden by HideUICityPop reappears when its
        // tip is handled again.
        trans.gameObject.SetActive(true);
    }

    public void HandleCityPop(MissionTipData data, TipPos tip)
    {
        // The Handle…Pop methods differ only in the UIType passed on to the container's UICity.
        HandleTipPop(data, tip, UIType.tipPos);
    }

    public void HandleCityCustomBuildPop(MissionTipData data, TipPos tip)
    {
        HandleTipPop(data, tip, UIType.petBuild);
    }

    public void HandleUnknowMapPointPop(MissionTipData data, TipPos tip)
    {
        HandleTipPop(data, tip, UIType.UnknowMapPoint);
    }

    public void HandleCityPetPop(MissionTipData data, TipPos tip)
    {
        HandleTipPop(data, tip, UIType.pet);
    }

    public void HandleScoutCityPop(MissionTipData data, TipPos tip)
    {
        HandleTipPop(data, tip, UIType.scoutBuild);
    }

    public void HandleAllianceHelpPop(MissionTipData data, TipPos tip)
    {
        HandleTipPop(data, tip, UIType.UnionHelp);
    }
}
