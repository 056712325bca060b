/*
 * Drives a resource point marker of type 1. Each frame it compares owner with curOwner and
 * rebuilds the map flag when they differ, so a flag is redrawn only when the owner changes. The
 * flag's local offset depends on the resource type and is re-applied when the type changes or a
 * new flag is built. Despawning resets the owner cache and the shield fields.
 */
using UnityEngine;

public class ForDemoFakeResources : ForDemoFakeBase {
    /// <summary>
    /// 等级
    /// </summary>
    public int resourceLevel;
    /// <summary>
    /// 资源类型
    /// </summary>
    public int resourceType;

    public int strategySide; // 1/2/3:防守/攻击/第三方
                             /// <summary>
                             /// 保护罩结束时间
                             /// </summary>
    public double shieldEndTime;
    /// <summary>
    /// 是否可以更新护盾时间
    /// </summary>
    public bool canUpdateShield;

    private bool isShieldShow;
    public string HeadStr = string.Empty;
    /// <summary>
    /// Starts at 1 and is reset to 1 on despawn. A point whose owner differs from 1 therefore has
    /// its flag rebuilt on the first Update after spawning.
    /// </summary>
    public int curOwner = 1;
    public GameObject m_ObjLevelNumber;
    public override GameObject ObjlevelNumber {
        get { return m_ObjLevelNumber; }
    }

    void Awake() {
        init();
        m_type = 1;
    }

    void Update() {
        UpdateResourceFlag();
        UpdateShield();
    }

    public void ShowMapFlagByOnwer() {
        // The flag is always hidden first, then rebuilt only for the Mine, Friendly or Enemy owner
        // constants. These constants are read from Lua on every call.
        HideMapFlag();
        if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine") || owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly") ||
            owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy")) {
            CreateMapFlag();

            Texture2D owner_flag = GetMapFlagTextureByOwner(owner);
            ShowMapFlag(owner_flag, null);
            SetOwnerHeadIcon(HeadStr);
        } else if(Is3DFlashShow) {
            HideMapFlag();
        }
    }

    public void UpdateShield() {
    }

    /// <summary>
    /// 设置护盾
    /// </summary>
    void SetShield() {
        double time = GameUtils.ServerTimeMSec;

        bool isNeedShow = false;
        if(shieldEndTime > 0.0f && time < shieldEndTime) {
            isNeedShow = true;
        }
        if(isNeedShow != isShieldShow && mesh != null) {
            GameObject shield = mesh.transform.FindChild("Shield").gameObject;
            if(shield != null) {
                shield.SetActive(isNeedShow);
                isShieldShow = isNeedShow;
            }
            if(!isNeedShow) {
                canUpdateShield = false;
            }
        }
    }

    public void StartUpdateShield() {
        canUpdateShield = true;
    }

    public void OnDestroy() {
        base.OnDestroy();
    }

    /// <summary>
    /// Clears the shield flags and sets the end time to zero, so a pooled instance starts with no
    /// shield.
    /// </summary>
    void InitShield() {
        canUpdateShield = false;
        isShieldShow = false;
        shieldEndTime = 0.0f;
    }

    /// <summary>
    /// This empty override means the base class OnSpawn does not run for resource points.
    /// </summary>
    public override void OnSpawn() {
    }

    public override void OnDespawn() {
        curOwner = 1;

        InitShield();
        base.OnDespawn();
    }

    /// <summary>
    /// 同步父亲和儿子的父亲位置
    /// </summary>
	public void SynChildMeshPos() {
        // If the mesh has no AnchorControl component, nothing is adjusted.
        AnchorControl sh = mesh.gameObject.GetComponent<AnchorControl>();
        if(sh != null) {
            sh.AdjustTarget();
        }
    }

    void UpdateResourceFlag() {
        if(owner != curOwner) {
            ShowMapFlagByOnwer();
            curOwner = owner;
        }
    }

    public void SetMapFlagPosOffset(GameObject curMapFlag = null) {
        // resourceType is scaled by 1000 before it is compared with the Lua SA_Asset constants.
        // For example, type 2 is compared as 2000. Food, Cash and any unmatched type share the
        // same offset.
        int ar_type = resourceType * 1000;
        Vector3 offSet;
        if(InvokeLua.Instance.GetLuaConst("SA_Asset.Food") == ar_type) { //食物
            offSet = new Vector3(0.6f, 1.5f, -0.6f);
        } else if(InvokeLua.Instance.GetLuaConst("SA_Asset.Oil") == ar_type) {
            offSet = new Vector3(0.94f, 1.72f, -0.58f);
        } else if(InvokeLua.Instance.GetLuaConst("SA_Asset.Energy") == ar_type) {
            offSet = new Vector3(0.78f, 1.6f, -0.56f);
        } else if(InvokeLua.Instance.GetLuaConst("SA_Asset.Steel") == ar_type) {
            offSet = new Vector3(0.77f, 1.5f, -0.43f);
        } else if(InvokeLua.Instance.GetLuaConst("SA_Asset.Cash") == ar_type) {
            offSet = new Vector3(0.6f, 1.5f, -0.6f);
        } else {
            offSet = new Vector3(0.6f, 1.5f, -0.6f);
        }

        // An explicitly passed flag takes priority. Otherwise the offset goes to mapFlagBase, but
        // only when m_mapFlag exists.
        if(curMapFlag != null) {
            curMapFlag.transform.localPosition = offSet;
        } else if(m_mapFlag != null) {
            mapFlagBase.transform.localPosition = offSet;
        }
    }

    public void SetResourceType(int type) {
        resourceType = type;
        SetMapFlagPosOffset(null);
    }

    public override MapFlag InitMapFlag() {
        MapFlag r = base.InitMapFlag();
        // The offset is applied to the new flag's m_base before the flag is returned, so a new
        // flag starts at the position for its resource type.
        SetMapFlagPosOffset(r.m_base);
        return r;
    }
}
