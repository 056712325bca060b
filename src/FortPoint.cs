/*
 * Drives a fort marker of type 2. OnFortChanged applies the mesh, state, position, name, scout
 * mark and fire effect in that order. While spawned, Update redraws the war icon from
 * strategySide. While shieldEndTime is nonzero, Update checks the shield about once per second.
 * Fire and shield effects come from the pool and are returned when the fort despawns.
 */
using UnityEngine;

public class FortPoint : ForDemoFakeBase {

    public GameObject fortMesh;
    public GameObject txt;
    public int strategySide; // 1/2/3:防守/攻击/第三方
    public int fortState; // fortState
    public int lastFortState;
    public string name; // union name
    public int lastOwner;
    public int scoutState; //侦察状态
    public Vector2 lastFortPos = Vector2.zero;
    public double shieldEndTime; //护盾状态时间
    public int needBurnState;
    private GameObject cityfireSmall;
    private GameObject cityfireBig;
    private GameObject shield;
    /// <summary>
    /// Server time in milliseconds of the last shield check, used to limit checks to one per 1000
    /// ms.
    /// </summary>
    private double delayTime;

    void Awake() {
        init();
        m_type = 2;
        // The -1 values never match real data, so the first SetFortState call always applies its
        // state.
        lastFortState = -1;
        lastOwner = -1; //城市没有占领
        scoutState = -1; //没有侦察标志
        lastFortPos = Vector2.zero;
    }

    void Update() {
        // shieldEndTime is compared here against millisecond server time only to detect a nonzero
        // value. UpdateSpecialState compares it against ServerTimeSec.
        if(shieldEndTime != 0.0f && GameUtils.ServerTimeMSec - delayTime > 1000.0f) {
            UpdateSpecialState();
            delayTime = GameUtils.ServerTimeMSec;
        }

        //需要更新标识
        if(IsSpawned) {
            UpdateFortFlag();
        }
    }

    private void UpdateFortFlag() {
        // needResume follows the manager's flag. Entering the resume state clears IsFlagShow, so
        // the icons are drawn again afterwards.
        if(WorldMapMgr.getInstance().needResume && !needResume) {
            needResume = true;
            IsFlagShow = false;
        } else if(!WorldMapMgr.getInstance().needResume && needResume) {
            needResume = false;
        }

        BattleObjCreator.CameraState lookState = BattleObjCreator.CameraState.Normal;
        if(WorldMapMgr.getInstance().headquater != null) {
            lookState = WorldMapMgr.getInstance().headquater.m_cameraState;
        }

        //战斗中状态隐藏
        if(WorldMapMgr.getInstance().hideObjectForBattle || lookState == BattleObjCreator.CameraState.NearToNormal)//NearToNormal 中间状态直接隐藏  防止世界地图隐藏后出现图标
        {
            // Icons are hidden only if they are showing, and the return skips the strategy-side
            // check entirely during battle.
            if(IsFlagShow) {
                HideAllIconWar();
            }

            return;
        }

        bool isDefense = false;
        bool isAttack = false;
        bool isThird = false;
        // The side constants come from Lua and are tested in order. If none matches, a shown icon
        // is hidden.
        if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_DEFENDER")) {
            isDefense = true;
        } else if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER")) {
            isAttack = true;
        } else if(strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID")) {
            isThird = true;
        }


        if(isDefense) // 防守点
        {
            ShowIconWarFriendly();
        } else if(isAttack) // 攻击点
        {
            ShowIconWarEnemy("Attack");
        } else if(isThird) // 第三方
        {
            ShowIconWarThird();
        } else if(IsFlagShow) {
            HideIconWar();
        }
    }

    public void SetFortVisable(bool isShow) {
        // The fake attacker and defender boats are shown when the fort is hidden, and the other
        // way round. This happens only when both boats exist.
        if(m_BattleCreator.AtkBoatPrimaryFake != null && m_BattleCreator.DefBoatPrimaryFake != null) {
            m_BattleCreator.AtkBoatPrimaryFake.SetActive(!isShow);
            m_BattleCreator.DefBoatPrimaryFake.SetActive(!isShow);
        }
    }

    public void SetFortMesh() {
        Transform fortTf = fortMesh.transform;
        if(fortTf != null) {
            // The fort prefab is instantiated only when the holder has no children, so repeated
            // calls build it once.
            if(fortTf.childCount == 0) {
                GameObject fortPrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName("Fort");
                GameObject fortGo = Instantiate(fortPrefab) as GameObject;
                Transform ft = fortGo.transform;
                ft.parent = fortTf;
                ft.localPosition = Vector3.zero;
                ft.localScale = Vector3.one;
            }
        } else {
            Debug.LogError("Can't Add Fort because can't find mesh holder!");
        }
    }

    public void SetFortPosition() {
        // The position is applied only when c_pos changes. The island-type and slot offset moves
        // the holder's parent, not the holder itself.
        if(lastFortPos != c_pos) {
            lastFortPos = c_pos;
            Transform fortTf = fortMesh.transform;
            if(fortTf.childCount > 0) {
                Vector2 offPos = TerrainManager.getInstance().GetShowOffPos(islandType, slotId);
                fortTf.parent.localPosition = new Vector3(offPos.x, 0, offPos.y);
            }
        }

    }

    public void SetFortState() {
        // Applied only on a state change. Child 0 of the fort model is shown for STATE_OK and
        // child 1 for any other state.
        if(lastFortState != fortState) {
            lastFortState = fortState;
            Transform fortTf = fortMesh.transform;
            if(fortTf.childCount > 0) {
                Transform fort = fortTf.GetChild(0);
                bool ok = (fortState == InvokeLua.Instance.GetLuaConst("SA_FortState.STATE_OK"));
                fort.GetChild(0).gameObject.SetActive(ok);
                fort.GetChild(1).gameObject.SetActive(!ok);
            }
        }
    }

    public void SetFortName() {
        TxtBtn txtbtn = txt.GetComponent<TxtBtn>();
        txtbtn.transform.parent.gameObject.SetActive(true);
        txtbtn.m_name = name;
        txtbtn.m_unionName = string.Empty;
        txtbtn.SetText(txtbtn.m_unionName, txtbtn.m_name, true);
        Color foreColor;
        // Own forts use the headquarters' own color and friendly forts the fort friend color. Any
        // other owner is shown in red.
        if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine")) {
            foreColor = ForDemoFakeHeadQuaters.myColor;
        } else if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly")) {
            foreColor = ForDemoFakeHeadQuaters.fortFriendColor;
        } else {
            foreColor = Color.red;
        }
        txtbtn.SetColor(foreColor);
    }

    public void SetFortScoutState() {
        // Scout state -1, the default set in Awake, or 0 clears the scout mark.
        if(scoutState > 0) {
            SetScoutState(true);
        } else {
            SetScoutState(false);
        }
    }

    /// <summary>
    /// 设置着火接口
    /// 城市着火状态 0/1/2:不着火/小火/大火
    /// </summary>
    void SetCityFireByState() {
        // needBurnState 0 removes both fires and, for the player's own city, sets myCityFireTime
        // to 10. A value of 1 keeps only the small fire and 2 only the big one. Any other value
        // changes nothing.
        bool _isMyCity = false;
        if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine")) {
            _isMyCity = true;
        }
        if(needBurnState == 0) {
            if(cityfireSmall != null) {
                PoolManager.Despawn(cityfireSmall);
                cityfireSmall = null;
            }
            if(cityfireBig != null) {
                PoolManager.Despawn(cityfireBig);
                cityfireBig = null;
            }
            if(_isMyCity) {
                WorldMapMgr.getInstance().myCityFireTime = 10;
            }
        } else if(needBurnState == 1) {
            if(cityfireSmall == null) {
                cityfireSmall = PoolManager.Spawn("CityFireSmall", false);
                cityfireSmall.transform.parent = this.transform.transform;
                Transform fortTf = fortMesh.transform;
                // The fire is moved onto the fort holder only once the fort model exists.
                // Otherwise it stays where the pool placed it.
                if(fortTf.childCount > 0) {
                    cityfireSmall.transform.position = fortTf.position;
                }
            }
            if(cityfireBig != null) {
                PoolManager.Despawn(cityfireBig);
                cityfireBig = null;
            }
        } else if(needBurnState == 2) {
            if(cityfireBig == null) {
                cityfireBig = PoolManager.Spawn("CityFireBig", false);
                cityfireBig.GetComponent<LodCityFire>().m_isMyCity = _isMyCity;
                cityfireBig.transform.parent = this.transform.transform;
                Transform fortTf = fortMesh.transform;
                if(fortTf.childCount > 0) {
                    cityfireBig.transform.position = fortTf.position;
                }
            }
            if(cityfireSmall != null) {
                PoolManager.Despawn(cityfireSmall);
                cityfireSmall = null;
            }
        }
    }

    public override void OnDespawn() {
        // Zeroing both fields first makes the following calls remove the fire and shield effects.
        needBurnState = 0;
        shieldEndTime = 0.0f;
        SetCityFireByState();
        SetShield(false);
    }

    public void OnFortChanged() {
        // SetFortMesh runs first because SetFortState and SetFortPosition act only when the holder
        // already has a child.
        SetFortMesh();
        SetFortState();
        SetFortPosition();
        SetFortName();
        SetFortScoutState();
        SetCityFireByState();
    }

    void SetShield(bool isOn) {
        if(isOn) {
            if(shield == null) {
                shield = PoolManager.Spawn("FortShield", false);
                shield.transform.parent = this.transform.transform;
            }
            // On every call with the shield on, the shield is re-placed at this transform plus the
            // island-type and slot offset, keeping its y.
            Vector2 offPos = TerrainManager.getInstance().GetShowOffPos(islandType, slotId);
            Vector3 basePos = this.transform.position;
            shield.transform.position = new Vector3(basePos.x + offPos.x, basePos.y, basePos.z + offPos.y);
        } else if(shield != null) {
            PoolManager.Despawn(shield);
            shield = null;
        }
    }

    public void UpdateSpecialState() {
        // The shield is on only while server time in seconds is strictly before shieldEndTime.
        double now = GameUtils.ServerTimeSec;
        bool isOn = false;
        if(shieldEndTime > 0.0f && now < shieldEndTime) {
            isOn = true;
        }

        if(isOn) {
            SetShield(true);
        } else {
            SetShield(false);
        }
    }
}
