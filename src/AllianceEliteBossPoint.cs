/*
 * Shows an elite boss point on the world map: an owner flag, an HP bar and war icons. Its data
 * comes from a CPointAllianceEliteBoss record set through SetPointData. ShowMapFlagByOnwer draws
 * the flag and head icon only when owner is the Mine constant and battleID is 0. InitMapHPInfo
 * reads max and current HP from extraArgs and shows the bar only while the boss is hurt but not at
 * zero, and only out of battle. UpdateMonsterFlag picks war icons from strategySide and from the
 * map manager's resume, battle-hide and camera state.
 */
using UnityEngine;

public class AllianceEliteBossPoint : ForDemoFakeBase
{
    public int level;
    public Texture2D friendlyFlag;
    public GameObject txt;
    public int strategySide;

    private CPointAllianceEliteBoss m_data;

    
    void Awake()
    {
        init();

        m_type = WorldMapConfig.MapPointTypeAllianceEliteBoss;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSpawned)
        {
        }
    }

    private void UpdateMonsterFlag()
    {
        // Follows the map manager's needResume flag. When the manager starts resuming, IsFlagShow
        // is cleared once; the local flag drops again when the manager stops.
        if (WorldMapMgr.getInstance().needResume && !needResume)
        {
            needResume = true;
            //显示信息
            IsFlagShow = false;
        }
        else if (!WorldMapMgr.getInstance().needResume && needResume)
        {
            needResume = false;
        }

        // Normal is used when there is no headquarters object to read a camera state from.
        BattleObjCreator.CameraState state = BattleObjCreator.CameraState.Normal;
        if (WorldMapMgr.getInstance().headquater != null)
        {
            state = WorldMapMgr.getInstance().headquater.m_cameraState;
        }

        // Icons are hidden during battle hiding or the NearToNormal camera. Otherwise an attacker
        // side gets the enemy icon, the third side gets the third icon, and any other side hides a
        // shown icon.
        if (WorldMapMgr.getInstance().hideObjectForBattle || state == BattleObjCreator.CameraState.NearToNormal)
        {
            HideAllIconWar();
        }
        else
        {
            bool showEnemyIcon = false;
            bool showThirdIcon = false;
            if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
            {
                showEnemyIcon = true;
            }
            else if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
            {
                showThirdIcon = true;
            }
            if (showEnemyIcon)
            {
                ShowIconWarEnemy("Monster");
            }
            else if (showThirdIcon)
            {
                ShowIconWarThird();
            }
            else
            {
                if (IsFlagShow)
                {
                    HideIconWar();
                }
            }
        }
    }



    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
        if (this.txt != null)
        {
        }
    }

    public override void ShowText()
    {
        if (this.txt != null)
        {
        }
    }

    public override void OnSpawn()
    {
        if (this.mesh != null)
        {
            this.mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        if (this.mesh != null)
        {
        }
        base.OnDespawn();
    }

    //显示对应旗帜
    public void ShowMapFlagByOnwer(string HeadStr)
    {
        // The old flag is removed first so repeated calls do not stack flags. Points not owned by
        // Mine, or in battle, end with no flag.
        HideMapFlag();

        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine") && battleID == 0)
        {
            CreateMapFlag();

            Texture2D tex = GetMapFlagTextureByOwner(owner);

            ShowMapFlag(tex, null);
            SetOwnerHeadIcon(HeadStr);
        }
    }

    public void SetMapFlagPosOffset()
    { 
        // Flag root is scaled to half size and lifted 3.5 units.
        Vector3 pos = new Vector3(0, 3.5f, 0);
        SetFlagRootScale(0.5f);
        SetMapFlagPos(pos);
    }

    public void SetPointData(CPointAllianceEliteBoss data)
    {
        m_data = data;
    }

    public override void InitMapHPInfo()
    {
        // Slot 0 is max HP and slot 1 is current HP; both are doubles truncated to long.
        long maxHp = (long)m_data.extraArgs[0];
        long curHp = (long)m_data.extraArgs[1];
        base.InitMapHPInfo();
        Vector3 offsetPos = new Vector3(0.0f, 1.2f, 0.0f);
        Vector3 initScale = new Vector3(3.0f, 3.0f, 1.0f);
        Vector3 pos = new Vector3(-0.674f, 0.0f, 0.838f);
        StopMapHPInfoScale(true);
        SetMapHPInfoScale(initScale);
        SetMapHPInfoPos(offsetPos);
        // Example: max 1000, cur 400, battleID 0 shows the bar. cur 1000 or cur 0 hides it. The
        // values are still pushed to the bar in every case.
        bool show = (curHp < maxHp) && (curHp != 0) && battleID == 0;
        SetMapHPInfoShow(show); 
        SetMapHPInfo(curHp, maxHp, false);
    }
}
