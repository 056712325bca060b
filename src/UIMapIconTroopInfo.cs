/*
 * Drives a map icon's troop display: SetTroopLogo chooses which of the pet, normal or troop images
 * is shown and which background goes behind it, SetTroopStateLogo maps a state to a numbered
 * status sprite, and SetTroopIconShow creates a pooled MiniMapIconTroop on demand and despawns it
 * when hidden or when this object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapIconTroopInfo : MonoBehaviour
{
	public Image TroopLogo; //兵种图片
    public Image PetLogo; //宠物图片
    public Image NormalLogo; // 普通士兵的图片
    public Image TroopStateLogo; //状态图片
    public Image TroopBG; //背景
    private GameObject m_troopIcon;//兵模型显示
    LodUIMapIconTroopInfo lodCom;
    bool m_needShow=false;
    public bool needShow
    {
        get
        {
            return m_needShow;
        }
    }
    int m_pointType;
	// 初始化
    void Awake ()
    {
        lodCom = GetComponent<LodUIMapIconTroopInfo>();
	}

    void OnDestroy()
    {
        SetTroopIconShow(false);
    }
    public string GetTroopStateLogoName(int id)
    {
        return "MiniMapTroopStatus" + id;
    }

    public void SetTroopLogo(string icon = "", bool isSquareIcon = false)
    {
        // An empty icon leaves every image as it was.
        if (icon != string.Empty)
        {
            PetLogo.gameObject.SetActive(isSquareIcon);
            NormalLogo.gameObject.SetActive(false);
            TroopLogo.gameObject.SetActive(false);
            if (isSquareIcon)
            {
                PetLogo.sprite = UIManager.GetInstance().GetSprite(icon);
            }
            else
            {
                int id = 0;
                // Numeric icons whose millions part equals the Lua soldier category constant get
                // the normal image with the icon_battlebg background.
                if (int.TryParse(icon, out id) && 
                    (id / 1000000) == InvokeLua.Instance.GetLuaConst("SA_AssetCategory_New.Soldier"))
                {
                    TroopBG.sprite = UIManager.GetInstance().GetSprite("icon_battlebg");
                    NormalLogo.sprite = UIManager.GetInstance().GetSprite(icon);
                    NormalLogo.gameObject.SetActive(true);
                }
                else
                {
                    if (int.TryParse(icon, out id))//转入主力战舰
                    {
                        // The ten-thousands digit picks the background: 20045 gives 2 and
                        // icon_battlebg_02; digits other than 1 to 3 only log an error and keep
                        // the current background.
                        int mainShipLevel = id / 10000 % 10;
                        switch (mainShipLevel)
                        {
                            case 1:
                                TroopBG.sprite = UIManager.GetInstance().GetSprite("icon_battlebg_01");
                                break;
                            case 2:
                                TroopBG.sprite = UIManager.GetInstance().GetSprite("icon_battlebg_02");
                                break;
                            case 3:
                                TroopBG.sprite = UIManager.GetInstance().GetSprite("icon_battlebg");
                                break;
                            default:
                                Debug.LogError("mistake mainship quality: " + mainShipLevel);
                                break;
                        }
                        
                    }
                    // Non-numeric icons also land here, showing the troop image without changing
                    // the background.
                    TroopLogo.gameObject.SetActive(true);
                    TroopLogo.sprite = UIManager.GetInstance().GetSprite(icon);
                }
            }
        }
    }

    public int GetResStateIcon(int state)
    {
        if (MiniMapMgr.stateList.ContainsKey(state))
        {
            return MiniMapMgr.stateList[state];
        }
        // States missing from MiniMapMgr.stateList fall back to status sprite 2.
        return 2;
    }
    public void SetPointType(int pointType = 0)
    {
        m_pointType = pointType;
    }
    public void SetTroopStateLogo(int state = 0)
    {
        int stateIcon = GetResStateIcon(state);
        string TroopStateName = GetTroopStateLogoName(stateIcon);
        TroopStateLogo.sprite = UIManager.GetInstance().GetSprite(TroopStateName);
    }

    public void InitTroopIcon()
    {
        GameObject go = PoolManager.Spawn("MiniMapIconTroop", false);
        go.transform.parent = Singleton<MiniMapMgr>.getInstance().miniMapIconTroopParent.transform;
        go.transform.localScale = Vector3.one*1.2f;
        m_troopIcon = go;

        var comp = m_troopIcon.GetComponent<MiniMapIconTroop>();
        // m_pointType is read only here, so SetPointType must be called before the icon is first
        // created.
        comp.SetTroopLineType(2, true,m_pointType);
        comp.SetIcon();

        Singleton<MiniMapMgr>.Instance.AddAlphaMaterials(comp);

        // The new icon starts hidden; SetTroopIconShow(true) activates it.
        m_troopIcon.SetActive(false);
    }
    public void SetLogoPos(Vector3 pos)
    {
        transform.position = pos;
        if (m_troopIcon != null)
        {
            // The icon is parented under the manager's icon parent, so the same vector is applied
            // as its local position there.
            m_troopIcon.transform.localPosition = pos;
        }
    }
    public void SetUIShow(bool show)
    {
        m_needShow = show;
        // Only records the request and flags the LOD component to refresh once.
        lodCom.isNeedUpdateOnce = true;
    }
    public void SetTroopIconShow(bool show)
    {
        if (!show)
        {
            if (m_troopIcon != null)
            {
                // Despawning and clearing the reference means the next show spawns and configures
                // a fresh icon.
                PoolManager.Despawn(m_troopIcon);
                m_troopIcon = null;
            }
        }
        else
        {
            if (m_troopIcon == null)
            {
                InitTroopIcon();
            }
            m_troopIcon.SetActive(true);
        }
    }
}
