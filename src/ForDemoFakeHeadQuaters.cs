/*
 * Drives one headquarters city on the world map. While the object is spawned, each frame refreshes
 * its war flag and patrol ship, and counts down a short hide after teleport. UpdateSpecialState
 * turns server end-times into a shield, fire effects chosen by needBurnState, and a state on the
 * child "Base" component. The skin and island methods swap the island between a normal and a snow
 * variant, carrying the player ID and cover position to its portal, battle entry and foundations.
 * OnSpawn adds the city to WorldMapMgr's city list; OnDespawn removes it, resets timers, skin and
 * portal, and despawns its effects, ships, island and pet habitat.
 */
using System;
using MapEditor;
using UnityEngine;

public class ForDemoFakeHeadQuaters : ForDemoFakeBase
{
    public int cityLevel;
    public int strategySide;
    public SendTroopControl sendTroopControl;
    public ShipyardControl shipyardControl;
    public GameObject txt;
    public GameObject unionIconBase;
    public GameObject playerIcon;
    public GameObject playerInfo;
    public Animator anim;
    public Texture2D friendlyFlag;
    public Texture2D enemyFlag;
    public long oldBattleID;
    public long newBattleID;
    /// <summary>
    /// Set by SetDefenceGun to the gun tier currently shown; OnSpawn puts it back to 0.
    /// </summary>
    public int defendLevel;
    public GameObject shieldPrefab;
    /// <summary>
    /// Shield instance from PoolManager, or null when no shield is shown; SetShield checks it so a
    /// shield is never spawned twice.
    /// </summary>
    private GameObject shield;
    /// <summary>
    /// Small and big fire instances; SetCityFireByState and SetSmallFireState keep at most one
    /// instance of each alive.
    /// </summary>
    private GameObject cityfireSmall;
    private GameObject cityfireBig;
    private bool hasShield;
    /// <summary>
    /// True while the resource level point is hidden for a battle, so UpdateSpecialState hides or
    /// shows it only when the battle-hide flag changes.
    /// </summary>
    private bool isHide;
    /// <summary>
    /// End times in server seconds, compared against GameUtils.ServerTimeSec; an effect counts as
    /// active only when its value is above zero and still in the future.
    /// </summary>
    public double burnEndTime;
    public double smokeEndTime;
    public double shieldEndTime;
    public double antiScoutEndTime;
    /// <summary>
    /// Server-driven fire level read by SetCityFireByState: 0 means no forced fire, 1 the small
    /// fire, 2 the big fire. Any nonzero value also makes SetSmallFireState ignore its calls.
    /// </summary>
    public int needBurnState;
    public static Color myColor = new Color(0.99215686f, 0.94509804f, 0, 1f);
    public static Color friendColor = new Color(0, 0.88235295f, 0.99607843f, 1f);
    public static Color fortFriendColor = new Color(0, 1, 0, 1f);
    public static Color enemyColor = new Color(1, 1, 1, 1f);
    /// <summary>
    /// Last skin applied by SetSkin, holding a HeadQuaterSkinType value. SetSkin returns early when
    /// asked for this same index, and CreateIsland reads it to choose the island variant.
    /// </summary>
    public int m_skinIndex;
    /// <summary>
    /// True while the small fire belongs to the burning base state, which keeps SetCityFireByState
    /// from despawning it when needBurnState is 0.
    /// </summary>
    public bool hasSmallFire;
    public GameObject petHabitat;
    public GameObject petHabitatLocked;
    public GameObject petHabitatLockCol;
    public Vector3 petHabitatPos;
    public CityFlag cityFlag;
    /// <summary>
    /// Four floats computed by GameUtils.GetCityRangeRect in InitCityRange.
    /// </summary>
    public float[] cityRange;
    public NpcAttackCityControl npcAttackCityControl;
    public Transform island;
    public PatrolShip patrolShip;
    public GameObject patrolShipObj;
    public StayShip stayShip;
    public GameObject stayShipObj;
    public GameObject repairTitanObj;
    public GameObject CityDangerIcon;
    /// <summary>
    /// Set only by CheckShowCityResDangerRed for enemy-server relations; ShowCityDangerIcon,
    /// HideCityDangerIcon and DespawnIsland touch CityDangerIcon only while it is true.
    /// </summary>
    private bool needShowDangerIcon;
    public bool testUpdate;
    public float liftHeight;
    /// <summary>
    /// Seconds left before a city hidden for teleport reappears; any negative value means no
    /// countdown is running.
    /// </summary>
    private float hideTime = -1f;
    /// <summary>
    /// Last portal index given to SetPortal; -1 is the starting value and the value OnDespawn
    /// restores.
    /// </summary>
    private int m_portalIndex = -1;


    /// <summary>
    /// Values stored in m_skinIndex. Christmas_IsLand and Christmas_All select the snow island;
    /// every other value selects the normal island.
    /// </summary>
    enum HeadQuaterSkinType
    {
        Normal = 0,
        Easter = 1,
        WorldBoss = 2,
        Halloween = 3,
        ThanksGiving = 4,
        Christmas_HQ = 5,
        Christmas_IsLand = 6,
        Christmas_All = 7
    }

    // Use this for initialization
    void Awake()
    {
        // The base init runs first. Then the object is tagged as a headquarters. The pet habitat,
        // flag and habitat position start empty so that later null checks treat them as absent.
        init();
        m_type = (int)BattleObjType.HEADQUATER;
        m_needZoom = false;
        hasSmallFire = false;
        petHabitat = null; petHabitatLocked = null;
        cityFlag = null;
        petHabitatPos = Vector3.zero;
    }

    private void SetMeshObjectActive(bool isActive)
    {
        // Toggles the player info, the city building meshes and the flag, if one exists, together.
        // Teleport hiding uses false and the end of the countdown in Update uses true.
        Common.SetObjectVisible(playerInfo.transform, isActive);
        Common.SetObjectVisible(m_mapCityBuild.m_cityBuildings.transform, isActive);
        if (cityFlag != null)
            Common.SetObjectVisible(cityFlag.transform, isActive);
    }

    // Update is called once per frame
    void Update()
    {
        // The flag and the patrol ship refresh only while spawned, but the teleport countdown
        // below runs regardless.
        if (IsSpawned)
        {
            UpdateCityFlag();
            UpdatePatrolMove();
        }

        if (hideTime >= 0)
        {

            // Example: SetHideCityInTeleport sets 1.5. At 60 fps hideTime falls below zero after
            // about 90 frames; the meshes and islands are then restored once, and afterwards the
            // value stays negative so this branch is skipped.
            hideTime -= Time.deltaTime;
            if (hideTime < 0)
            {
                SetMeshObjectActive(true);

                TerrainManager.getInstance().ShowIslands();
            }
        }
    }

    public void FixDataByCurRoleInfo()
    {
        int x, y;
        // Decodes the current role's packed map position into tile coordinates. It then places the
        // city on the ground plane, with y fixed at 0 and the map's second coordinate in world z,
        // and stores that position in both cityPos and the transform.
        WorldMapConfig.DecMapKey(RoleMgr.CurrentRole.pos, out x, out y);
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(x, y);
        Vector2 backY = WorldMapConfig.CoordinateToPos(x, y);
        Vector3 newPos = new Vector3(backY.x, 0.0f, backY.y);
        cityPos = newPos;
        this.gameObject.transform.position = newPos;
    }
    public void UpdateSpecialState()
    {
        // Each flag is true only when its end time is positive and later than the server clock.
        // Burning also needs IsBaseActive.
        double curTime = GameUtils.ServerTimeSec;
        bool canBurnning = false;
        bool canSmoking = false;
        bool canShield = false;
        bool canHideChart = false;

        if (IsBaseActive && burnEndTime > 0 && curTime < burnEndTime)
        {
            canBurnning = true;
        }
        if (smokeEndTime > 0 && curTime < smokeEndTime)
        {
            canSmoking = true;
        }
        if (shieldEndTime > 0 && curTime < shieldEndTime)
        {
            canShield = true;
        }
        if (antiScoutEndTime > 0 && curTime < antiScoutEndTime)
        {
            canHideChart = true;
        }
        //updateState

        if (canShield)
        {
            SetShield(true);
        }
        else
        {
            SetShield(false);
        }
        SetCityFireByState();
        //set base State
        Base baseObj = transform.Find("Base").GetComponent<Base>();
        int oldState = baseObj.getState();

        BattleObjCreator.CameraState state = BattleObjCreator.CameraState.Normal;
        if (WorldMapMgr.getInstance().headquater != null)
            state = WorldMapMgr.getInstance().headquater.m_cameraState;

        // While the map hides objects for battle, the base is forced to NORMAL. The resource point
        // is hidden once, on entry, and the method returns before the fight, burn and smoke
        // checks. Leaving this mode shows the point again.
        if (WorldMapMgr.getInstance().hideObjectForBattle)
        {
            baseObj.setState((int)Base.Type.NORMAL);
            if (!isHide)
            {
                HideObjectForBattle(false);
            }
            isHide = true;
            return;
        }
        else if (isHide)
        {
            HideObjectForBattle(true);
        }
        isHide = false;

        // Priority order is fighting, then burning, then smoking, then normal. Example:
        // burnEndTime 1000, smokeEndTime 1200 and a clock of 1100 give canBurnning false and
        // canSmoking true, so the state becomes SMOKING.
        if (battleID != 0 && !isHide)
        {
            // StartFighting is called only when not already in FIGHT, so that per-call refreshes
            // do not restart it.
            if (oldState != (int)Base.Type.FIGHT)
            {
                baseObj.StartFighting();
            }
        }

        else if (canBurnning)
        {
            if (oldState != (int)Base.Type.BURN)
            {
                baseObj.setState((int)Base.Type.BURN);
                // The small fire is spawned only on entry into BURN. Leaving through the normal
                // branch removes it; leaving through fight or smoke does not.
                SetSmallFireState(true);
            }
        }
        else if (canSmoking)
        {
            if (oldState != (int)Base.Type.SMOKING)
            {
                baseObj.setState((int)Base.Type.SMOKING);
            }
        }
        else
        {
            if (oldState != (int)Base.Type.NORMAL)
            {
                baseObj.setState((int)Base.Type.NORMAL);
                SetSmallFireState(false);
            }
        }
    }

    private void UpdatePatrolMove()
    {
        if (patrolShip != null)
        {
            // Called every frame from Update while spawned, so the patrol ship position tracks
            // frame time.
            patrolShip.UpdatePos();
        }
    }

    private void UpdateCityFlag()
    {
        // needResume mirrors WorldMapMgr's flag. When that flag rises, IsFlagShow is cleared so
        // the flag counts as not shown and the show calls below run again.
        if (WorldMapMgr.getInstance().needResume && !needResume)
        {
            needResume = true;
            IsFlagShow = false;
        }
        else if (!WorldMapMgr.getInstance().needResume && needResume)
        {
            needResume = false;
        }

        // The camera state comes from WorldMapMgr's current headquarters and stays Normal when
        // there is none.
        BattleObjCreator.CameraState state = BattleObjCreator.CameraState.Normal;
        if (WorldMapMgr.getInstance().headquater != null)
            state = WorldMapMgr.getInstance().headquater.m_cameraState;

        // Flags are hidden while battle hiding is on, or while the camera is in NearToNormal; the
        // hide runs only if a flag is currently shown.
        if (WorldMapMgr.getInstance().hideObjectForBattle || 
            state == BattleObjCreator.CameraState.NearToNormal)
        {
            if (IsFlagShow)
                HideAllIconWar();

            return;
        }

        bool isFriendly = false;
        bool isEnemy = false;
        bool isThird = false;
        // strategySide is matched against Lua constants on every call: defender shows the friendly
        // icon, attacker the enemy "Attack" icon, third the third-side icon. Any other value hides
        // a shown flag.
        if (this.strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_DEFENDER"))
        {
            isFriendly = true;
        }
        else if (this.strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
        {
            isEnemy = true;
        }
        else if (this.strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
        {
            isThird = true;
        }
        if (isFriendly)
        {
            ShowIconWarFriendly();
        }
        else if (isEnemy)
        {
            ShowIconWarEnemy("Attack");
        }
        else if (isThird)
        {
            ShowIconWarThird();
        }
        else if (IsFlagShow)
        {
            HideIconWar();
        }
        return;

    }

    private void SetShield(bool isOn)
    {
        if (isOn)
        {
            // The shield is parented to this object at its position, so it moves with the city
            // until SetShield(false) despawns it.
            if (shield == null)
            {
                shield = PoolManager.Spawn("Shield");
                shield.transform.parent = transform.transform;
                shield.transform.position = transform.position;
            }
        }
        else
        {
            if (shield != null)
            {
                PoolManager.Despawn(shield);
                shield = null;
            }

        }
    }

    private void SetSmallFireState(bool b)
    {
        // Acts only when the requested value differs from hasSmallFire and no server fire level is
        // set. Example: with needBurnState 2 a call does nothing and hasSmallFire is left
        // unchanged.
        if (b != hasSmallFire && needBurnState == 0)
        {
            if (b)
            {
                if (cityfireSmall == null)
                {
                    cityfireSmall = PoolManager.Spawn("CityFireSmall");
                    cityfireSmall.transform.parent = transform.transform;
                    cityfireSmall.transform.position = transform.position;
                }
            }
            else
            {
                if (cityfireSmall != null)
                {
                    PoolManager.Despawn(cityfireSmall);
                    cityfireSmall = null;
                }
            }
            hasSmallFire = b;
        }
    }
    /// <summary>
    /// These three methods forward to the PlayerInfo component on playerInfo, which must carry one;
    /// OnDespawn uses the despawn variant.
    /// </summary>
    public void DespwanHallowmasExpression()
    {
        PlayerInfo info = playerInfo.GetComponent<PlayerInfo>();
        info.DespwanHallowmasExpression();
    }
    public void HideHallowmasExpression()
    {
        PlayerInfo info = playerInfo.GetComponent<PlayerInfo>();
        info.HideHallowmasExpression();
    }
    public void ShowHallowmasExpression()
    {
        PlayerInfo info = playerInfo.GetComponent<PlayerInfo>();
        info.ShowHallowmasExpression();
    }
    private void SetCityFireByState()
    {
        // Handles each needBurnState value: 0 removes the big fire and removes the small fire
        // unless hasSmallFire owns it; 1 ensures only the small fire; 2 ensures only the big fire.
        // Any other value changes nothing.
        bool isMy = false;
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            isMy = true;
        }
        if (needBurnState == 0)
        {
            if (cityfireSmall != null && !hasSmallFire)
            {
                PoolManager.Despawn(cityfireSmall);
                cityfireSmall = null;
            }
            if (cityfireBig != null)
            {
                PoolManager.Despawn(cityfireBig);
                cityfireBig = null;
            }
            if (isMy)
            {
                // For the player's own city, each call with state 0 writes 10 into
                // WorldMapMgr.myCityFireTime.
                WorldMapMgr.getInstance().myCityFireTime = 10f;
            }
           
        }
        else if (needBurnState == 1)
        {
            if (cityfireSmall == null)
            {
                cityfireSmall = PoolManager.Spawn("CityFireSmall");
                cityfireSmall.transform.parent = transform.transform;
                cityfireSmall.transform.position = transform.position;
            }
            if (cityfireBig != null)
            {
                PoolManager.Despawn(cityfireBig);
                cityfireBig = null;
            }
        }
        else if (needBurnState == 2)
        {
            if (cityfireBig == null)
            {
                cityfireBig = PoolManager.Spawn("CityFireBig");
                // The big fire is told whether this is the player's own city before it is
                // parented.
                cityfireBig.GetComponent<LodCityFire>().m_isMyCity = isMy;
                cityfireBig.transform.parent = transform.transform;
                cityfireBig.transform.position = transform.position;
            }
            if (cityfireSmall != null)
            {
                PoolManager.Despawn(cityfireSmall);
                cityfireSmall = null;
            }
        }
    }

    public override void SendMessageToFlash()
    {

    }

    public override void OnSpawn()
    {
        // The city is registered in WorldMapMgr's list before the base spawn logic runs, and
        // OnDespawn removes it first.
        WorldMapMgr.getInstance().m_allCitys.Add(this);
        base.OnSpawn();
        defendLevel = 0;
    }

    public override void OnDespawn()
    {
        WorldMapMgr.getInstance().m_allCitys.Remove(this);

        // Both fire flags are zeroed before SetCityFireByState, so that its state-0 branch
        // despawns the small and the big fire.
        hasSmallFire = false;
        needBurnState = 0;

        SetShield(false);
        SetCityFireByState();

        // The end times are cleared so that a reused instance does not inherit an active burn,
        // smoke, shield or anti-scout window.
        burnEndTime = 0;
        smokeEndTime = 0;
        shieldEndTime = 0;
        antiScoutEndTime = 0;

        // SetSkin(0) runs before DespawnIsland because it works on the current island. It returns
        // at once when the skin is already 0.
        SetSkin(0);
        SetPortal(-1);

        // Ships, shipyard, pet habitat, island, danger icon, flag, ships and repair object are
        // released after the base despawn, and each field is nulled so that later calls treat them
        // as absent.
        base.OnDespawn();
        DestroyShips();
        shipyardControl = null;
        RemovePetHabitat();
        DespawnIsland();
        HideCityDangerIcon();
        DespwanHallowmasExpression();
        if(cityFlag != null)
        {
            PoolManager.Despawn(cityFlag.gameObject);
            cityFlag = null;
        }
        if (stayShipObj != null)
        {
            PoolManager.Despawn(stayShipObj);
            stayShipObj = null;
        }
        if (stayShip != null)
        {
            
            PoolManager.Despawn(stayShip.gameObject);
            stayShip = null;
        }
        if (repairTitanObj != null)
        {
            PoolManager.Despawn(repairTitanObj);
            repairTitanObj = null;
        }
    }

    public void SetPortal(int portalIndex)
    {
        // The index reaches LodCity only when it has a map building with a head, but m_portalIndex
        // always stores it.
        LodCity lodCity = this.GetComponent<LodCity>();
        if ((lodCity != null) && (lodCity.mapCityBuilding != null) && (lodCity.mapCityBuilding.m_head != null))
        {
            lodCity.SetCsWarIndex(portalIndex);
            lodCity.isNeedUpdateOnce = true;
        }
        m_portalIndex = portalIndex;
    }

    public void SetSkin(int skinIndex)
    {
        if (skinIndex == m_skinIndex)
            return;

        // Example: 6 (Christmas_IsLand) and 7 (Christmas_All) rebuild a snow island, and any other
        // index rebuilds the normal island. ChangeIslandSkin spawns a new island object even when
        // the variant does not change.
        if (skinIndex.Equals((int)HeadQuaterSkinType.Christmas_IsLand) || skinIndex.Equals((int)HeadQuaterSkinType.Christmas_All))
        {
            ChangeIslandSkin(true, skinIndex);
        }
        else
        {
            ChangeIslandSkin(false, skinIndex);
        }

        if (island != null)
        {
            Island_1P island_1P = island.GetComponent<Island_1P>();

            if (island_1P != null)
                island_1P.SetSkin(skinIndex);
        }



        // For the player's own city the skin goes to the HQ building from CityBuildingMgr. For
        // other cities it goes to the head building held by LodCity. Both paths refresh the UV
        // animation and background, and pass the index to the tile object control.
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            CityTileComponent cityTileComponent = CityBuildingMgr.getInstance().GetHQBuildingComponent();

            if (cityTileComponent != null)
            {
                cityTileComponent.m_skinIndex = skinIndex;
                cityTileComponent.SetUVAnim();
                cityTileComponent.SetBuildingBackground();

                LodCity lodCity = this.GetComponent<LodCity>();
                if ((lodCity != null) && (lodCity.mapCityBuilding != null))
                {
                    lodCity.tileObjectControl.HandleSetCityBuildSkinIndex(skinIndex);
                }
            }
        }
        else
        {
            LodCity lodCity = this.GetComponent<LodCity>();
            if ((lodCity != null) && (lodCity.mapCityBuilding != null) && (lodCity.mapCityBuilding.m_head != null))
            {
                lodCity.mapCityBuilding.m_head.m_skinIndex = skinIndex;
                lodCity.mapCityBuilding.m_head.SetUVAnim();
                lodCity.mapCityBuilding.m_head.SetBuildingBackground();
                lodCity.tileObjectControl.HandleSetCityBuildSkinIndex(skinIndex);
            }
        }

        // Stored last, so the early return above compares against the skin that was actually
        // applied.
        m_skinIndex = skinIndex;
    }

    public void CreateShips()
    {
        if (shipyardControl != null)
        {
            shipyardControl.CreateBoats();
        }
    }
    private void DestroyShips()
    {
        // Boats are removed before the shipyard object is destroyed outright, without being
        // pooled. OnDespawn then nulls the field, so InitPlayerShipyard builds a new one later.
        if (shipyardControl != null)
        {
            shipyardControl.DestroyBoats();
            UnityEngine.Object.Destroy(shipyardControl.gameObject);
        }
    }
    public void SetDefenceGun(int level)
    {
        // Every child of "Gun_pos" is turned off, and then only the child named
        // "Headquarters_GunT" plus the level is turned on. Example: level 3 leaves
        // Headquarters_GunT3 active; a level with no matching child leaves all guns hidden.
        defendLevel = level;
        Transform gunPos = GameUtils.TraverseFindChildObj(mesh.transform, "Gun_pos");
        foreach (Transform child in gunPos)
        {
            child.gameObject.SetActive(false);
            if (child.name == "Headquarters_GunT" + level)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    private void HideObjectForBattle(bool isShow)
    {
        // isShow true shows the "Resource_Lv_Point" object; UpdateSpecialState passes false to
        // hide it.
        Transform objTransform = GameUtils.TraverseFindChildObj(mesh.transform, "Resource_Lv_Point");
        Common.SetObjectVisible(objTransform, isShow);
    }

    public override void HideText()
    {
        txt.SetActive(false);
    }

    public override void ShowText()
    {
        txt.SetActive(true);
    }

    public void InitPlayerSendTroop()
    {

        // The first call instantiates the stage from the "WorldMapRes" bundle at (2500, 0, 0). It
        // nests a "SendTroopPoint" under the stage and takes the control from that point, then
        // deactivates its parent. Later calls only reset the local offset and the direction.
        if (sendTroopControl == null)
        {
            GameObject go = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "SendTroopShowStage", true)) as GameObject;
            go.name = "SendTroopShowStage";
            go.transform.position = new Vector3(2500, 0, 0);
            GameObject go1 = UnityEngine.Object.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName("SendTroopPoint")) as GameObject;
            go1.name = "SendTroopPoint";
            go1.transform.parent = go.transform;
            go1.transform.localPosition = new Vector3(-0.24f, 0, 0.18f);

            SendTroopShowStage sendTroopShowStage = go.GetComponent<SendTroopShowStage>();
            sendTroopShowStage.sendTroopControl = go1.GetComponent<SendTroopControl>();
            sendTroopControl = sendTroopShowStage.sendTroopControl;
            sendTroopControl.SetBaseDir((IslandSlotDir)Dir);
            sendTroopControl.SetParentActive(false);
        }
        else
        {
            sendTroopControl.transform.localPosition = new Vector3(-0.24f, 0, 0.18f);
            sendTroopControl.SetBaseDir((IslandSlotDir)Dir);
        }
    }

    public void InitPlayerShipyard()
    {
        // The shipyard is created once under this transform at the port position. Later calls move
        // it and reset its direction.
        if (shipyardControl == null)
        {
            String bundle = "ShipyardPoint";
            GameObject go = UnityEngine.Object.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(bundle)) as GameObject;
            go.name = "ShipyardPoint";
            go.transform.parent = this.transform;
            go.transform.position = CalPortPos();
            shipyardControl = go.GetComponent<ShipyardControl>();
            shipyardControl.SetDir((IslandSlotDir)Dir);
        }
        else
        {
            shipyardControl.transform.position = CalPortPos();
            shipyardControl.SetDir((IslandSlotDir)Dir);
        }

        // The shipyard is shown only when the camera's current flod is above 250. Example: 300
        // shows it, and 250 hides it.
        if (CameraUtils.Instance.CameraCtr.curLodInfo.flod > 250)
        {
            shipyardControl.transform.gameObject.SetActive(true);
        }
        else
        {
            shipyardControl.transform.gameObject.SetActive(false);
        }
    }

    public Vector3 CalMarchPos0()
    {
        // The three Cal methods share one pattern: the tile position of c_pos plus an offset
        // looked up by islandType and slotId, with the map y going into world z and height kept at
        // 0. Example: tile (10, 20) and offset (0.5, -1) give (10.5, 0, 19).
        Vector3 backVec = Vector3.zero;
        Vector2 targetVec = TerrainManager.getInstance().GetMarchOffPos0(islandType, slotId);
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(c_pos);
        backVec.x = tilePos.x + targetVec.x;
        backVec.z = tilePos.y + targetVec.y;
        return backVec;
    }

    public Vector3 CalMarchPos()
    {
        Vector3 backVec = Vector3.zero;
        // Same as CalMarchPos0, but using the GetMarchOffPos offset.
        Vector2 targetVec = TerrainManager.getInstance().GetMarchOffPos(islandType, slotId);
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(c_pos);
        backVec.x = tilePos.x + targetVec.x;
        backVec.z = tilePos.y + targetVec.y;
        return backVec;
    }

    public Vector3 CalPortPos()
    {
        Vector3 backVec = Vector3.zero;
        // Same pattern, using the port offset; InitPlayerShipyard places the shipyard here.
        Vector2 targetVec = TerrainManager.getInstance().GetPortOffPos(islandType, slotId);
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(c_pos);
        backVec.x = tilePos.x + targetVec.x;
        backVec.z = tilePos.y + targetVec.y;
        return backVec;
    }

    public void ClearSendTroop()
    {
        // sendTroopControl is assigned only by InitPlayerSendTroop, which must run before this.
        sendTroopControl.Clear();
    }

    public void SetMatrixSoldier()
    {
    }
    public void OnSoldierChanged()
    {
    }
    /// <summary>
    /// 一定时间内隐藏城堡
    /// </summary>
    public void SetHideCityInTeleport()
    {
        // Update subtracts frame time from this value. Once it drops below zero, Update shows the
        // meshes again and calls ShowIslands.
        hideTime = 1.5f;
        SetMeshObjectActive(false);
    }

    public void ChangeIslandSkin(bool isSnow, int skinIndex)
    {
        // Replaces the current island with a freshly spawned variant at the city's x and z on y 0,
        // under the island root. island must already hold an Island_1P.
        if (!isSnow)
        {
            GameObject newIslandObject = PoolManager.Spawn("NewIsland1P_3");
            Transform islandTransform = newIslandObject.transform;
            islandTransform.position = new Vector3(cacheTrans.position.x, 0.0f, cacheTrans.position.z);
            islandTransform.parent = TerrainManager.getInstance().m_islandRootObj.transform;

            // The player ID and point position are read before the old island goes back through
            // PoolManager.Despawn, because they move to the new object.
            long playerId = island.GetComponent<Island_1P>().playerID;
            int m_posPos = island.GetComponent<Island_1P>().m_pointPos;

            PoolManager.Despawn(island.gameObject);
            island = islandTransform;
            LodCity lodCity = this.gameObject.GetComponent<LodCity>();

            if (lodCity != null)
            {
                lodCity.SetIsland(newIslandObject);
            }

            Island_1P newIsland = newIslandObject.GetComponent<Island_1P>();
            if (newIsland != null)
            {
                newIsland.playerID = playerId;
            }

            // After the swap, island refers to the new object, so the portal, CS battle entry and
            // every foundation receive the old player ID.
            Island_1P islandComponent = island.GetComponent<Island_1P>();
            if (islandComponent != null && islandComponent.portal != null)
            {
                PortalControl portalControl = islandComponent.portal.GetComponent<PortalControl>();
                portalControl.playerID = playerId;
            }

            if (islandComponent != null && islandComponent.csBattleEntry != null)
            {
                CSBattleEntry csbattleentry = islandComponent.csBattleEntry.GetComponent<CSBattleEntry>();
                csbattleentry.playerID = playerId;
            }

            if (islandComponent != null)
            {
                for (int i = 0; i < islandComponent.foundations.Length; i++)
                {
                    FoundationControl foundation = islandComponent.foundations[i].GetComponent<FoundationControl>();
                    foundation.SetPlayerID(playerId);
                }
            }

            // The cover position is registered again with the same arguments CreateIsland uses,
            // and the sea depth is then refreshed.
            TerrainManager.getInstance().AddCoverPos(m_posPos, 5);
            CustomResManager.UpdateSeaDepth();
        }
        else
        {
            GameObject newIslandObject = PoolManager.Spawn("1P_land_snow");
            Transform islandTransform = newIslandObject.transform;
            islandTransform.position = new Vector3(cacheTrans.position.x, 0.0f, cacheTrans.position.z);
            islandTransform.parent = TerrainManager.getInstance().m_islandRootObj.transform;

            long playerId = island.GetComponent<Island_1P>().playerID;
            int m_posPos = island.GetComponent<Island_1P>().m_pointPos;

            PoolManager.Despawn(island.gameObject);
            island = islandTransform;
            LodCity lodCity = this.gameObject.GetComponent<LodCity>();

            if (lodCity != null)
            {
                lodCity.SetIsland(newIslandObject);
            }

            Island_1P newIsland = newIslandObject.GetComponent<Island_1P>();
            if (newIsland != null)
            {
                newIsland.playerID = playerId;
            }

            Island_1P islandComponent = island.GetComponent<Island_1P>();
            if (islandComponent != null && islandComponent.portal != null)
            {
                PortalControl portalControl = islandComponent.portal.GetComponent<PortalControl>();
                portalControl.playerID = playerId;
            }

            if (islandComponent != null && islandComponent.csBattleEntry != null)
            {
                CSBattleEntry csbattleentry = islandComponent.csBattleEntry.GetComponent<CSBattleEntry>();
                csbattleentry.playerID = playerId;
            }

            if (islandComponent != null)
            {
                for (int i = 0; i < islandComponent.foundations.Length; i++)
                {
                    FoundationControl foundation = islandComponent.foundations[i].GetComponent<FoundationControl>();
                    foundation.SetPlayerID(playerId);
                }
            }

            TerrainManager.getInstance().AddCoverPos(m_posPos, 5);
            CustomResManager.UpdateSeaDepth();

            // Christmas_IsLand hides the bowknot and snow tree on the snow island; Christmas_All
            // shows them.
            if (skinIndex.Equals((int)HeadQuaterSkinType.Christmas_IsLand))
            {
                newIsland.transform.Find("1P_land_snow/1p_land_ground/bowknot").gameObject.SetActive(false);
                newIsland.transform.Find("snowtree").gameObject.SetActive(false);
            }
            else
            {
                newIsland.transform.Find("1P_land_snow/1p_land_ground/bowknot").gameObject.SetActive(true);
                newIsland.transform.Find("snowtree").gameObject.SetActive(true);
            }
        }
    }

    public void CreateIsland(long playerID, int pos)
    {
        // With no island yet, a variant is spawned according to m_skinIndex and recorded in
        // LodCity, and the player ID is written to its Island_1P.
        if (island == null)
        {
            GameObject newIslandObject;
            if (m_skinIndex.Equals((int)HeadQuaterSkinType.Christmas_IsLand) || m_skinIndex.Equals((int)HeadQuaterSkinType.Christmas_All))
            {
                newIslandObject = PoolManager.Spawn("1P_land_snow");
                if (m_skinIndex.Equals((int)HeadQuaterSkinType.Christmas_HQ))
                {
                    newIslandObject.transform.Find("1P_land_snow/1p_land_ground/bowknot").gameObject.SetActive(false);
                    newIslandObject.transform.Find("snowtree").gameObject.SetActive(false);
                }
                else if (m_skinIndex.Equals((int)HeadQuaterSkinType.Christmas_IsLand))
                {
                    newIslandObject.transform.Find("1P_land_snow/1p_land_ground/bowknot").gameObject.SetActive(true);
                    newIslandObject.transform.Find("snowtree").gameObject.SetActive(true);
                }
            }
            else
            {
                newIslandObject = PoolManager.Spawn("NewIsland1P_3");
            }

            Transform islandTransform = newIslandObject.transform;
            islandTransform.position = new Vector3(cacheTrans.position.x, 0.0f, cacheTrans.position.z);
            islandTransform.parent = TerrainManager.getInstance().m_islandRootObj.transform;
            island = islandTransform;
            LodCity lodCity = this.gameObject.GetComponent<LodCity>();

            if (lodCity != null)
            {
                lodCity.SetIsland(newIslandObject);
            }

            Island_1P island_1P = newIslandObject.GetComponent<Island_1P>();
            if (island_1P != null)
            {
                island_1P.playerID = playerID;
            }

        }
        else
        {
            // An existing island is reactivated and moved under the city, and the tower positions
            // are reset. On this path the Island_1P playerID is not rewritten.
            island.gameObject.SetActive(true);
            island.transform.position = new Vector3(cacheTrans.position.x, 0.0f, cacheTrans.position.z);


            CityBuildingMgr.getInstance().ResetCityTowerPos(this);
        }

        Island_1P islandComponent = island.GetComponent<Island_1P>();
        // The point position is stored on the island so that ChangeIslandSkin can later
        // re-register the same cover position.
        islandComponent.m_pointPos = pos;

        if (islandComponent != null && islandComponent.portal != null)
        {
            PortalControl portalControl = islandComponent.portal.GetComponent<PortalControl>();
            portalControl.playerID = playerID;
        }

        if (islandComponent != null && islandComponent.csBattleEntry != null)
        {
            CSBattleEntry csbattleentry = islandComponent.csBattleEntry.GetComponent<CSBattleEntry>();
            csbattleentry.playerID = playerID;
        }

        if (islandComponent != null)
        {
            for (int i = 0; i < islandComponent.foundations.Length; i++)
            {
                FoundationControl foundation = islandComponent.foundations[i].GetComponent<FoundationControl>();
                foundation.SetPlayerID(playerID);
            }
        }

        TerrainManager.getInstance().AddCoverPos(pos, 5);
        CustomResManager.UpdateSeaDepth();
    }

    private void CheckShowDanger(int owner, int zvzRelation)
    {
        // The danger icon is hidden first. The player's own city never needs it and only hides the
        // red HQ resource. Other cities are decided by relation.
        GameUtils.TrySetAcitve(CityDangerIcon, false);
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            needShowDangerIcon = false;
            CityTileComponent cityTileComponent = CityBuildingMgr.getInstance().GetHQBuildingComponent();

            GameUtils.TrySetAcitve(cityTileComponent.m_BuildingHQRedRes, false);
        }
        else
        {
            CheckShowCityResDangerRed(zvzRelation);
        }
    }

    private void CheckShowCityResDangerRed(int zvzRelation)
    {
        bool needShowCityResDangerRed = false;
        // Only an enemy-server relation turns on the danger icon flag and the red HQ resource. The
        // flag is set before the building lookup, so it keeps this value even when no HQ building
        // is found.
        if (zvzRelation == InvokeLua.Instance.GetLuaConst("SA_ZVZRelation.EnemyServer"))
        {
            needShowDangerIcon = true;
            needShowCityResDangerRed = true;
        }
        else
        {
            needShowDangerIcon = false;
        }

        int luaConstNum = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters");

        GameObject headQuaterBuilding = m_mapCityBuild.GetBuildingByMainID(luaConstNum);

        if (headQuaterBuilding == null)
            return;
        CityTileComponent component = headQuaterBuilding.GetComponent<CityTileComponent>();
        component.SetZVZRelation(zvzRelation);
        if (!needShowCityResDangerRed)
        {
            GameUtils.TrySetAcitve(component.m_BuildingHQRedRes, false);
            GameUtils.TrySetAcitve(component.m_buildingRes, true);
        }
        else
        {
            GameUtils.TrySetAcitve(component.m_BuildingHQRedRes, true);
            GameUtils.TrySetAcitve(component.m_buildingRes, false);
            
            // The frame index comes from the asset ID. Example: m_assetID ending in 023 gives
            // idLevel 23, or 22 while upgrading, so 22 / 5 = 4. That result is clamped to the
            // Building_Headquarters UV range.
            int idLevel = (int)(component.m_assetID % 1000);
            if (component.m_state == InvokeLua.Instance.GetLuaConst("SA_BuildingUpgradeMenuType.Upgrading"))
            {
                idLevel -= 1;
            }
            int uvAnimIndex = idLevel / 5;
            uvAnimIndex = Mathf.Clamp(uvAnimIndex, UVAnimConfig.Building_Headquarters.UVstart, UVAnimConfig.Building_Headquarters.UVend);
            MapBattleBoatUVAnim uvAnim = component.m_BuildingHQRedRes.GetComponent<MapBattleBoatUVAnim>();
            if (uvAnim != null)
            {
                // The material is refreshed, then the UV animation is set to the chosen frame and
                // paused there, so the red model shows a still frame.
                uvAnim.RefreshMaterial(null);
                uvAnim.SetPlayUVAnim(UVAnimConfig.Building_Headquarters, false);
                uvAnim.SetAnimByIndex(uvAnimIndex, false);
                uvAnim.SetPausePlay(true);
            }
        }
    }

    public void HideCityDangerIcon()
    {
        // Both icon methods change the icon only while needShowDangerIcon is true, so cities that
        // are not enemies keep it hidden.
        if (needShowDangerIcon)
            GameUtils.TrySetAcitve(CityDangerIcon, false);
    }

    public void ShowCityDangerIcon()
    {
        if (needShowDangerIcon)
            GameUtils.TrySetAcitve(CityDangerIcon, true);
    }

    public void HideIsland()
    {
        if (island != null)
        {
            island.gameObject.SetActive(false);
        }
    }

    public void ShowIsland()
    {
        if (island != null)
        {
            island.gameObject.SetActive(true);
        }
    }

    private void DespawnIsland()
    {
        // The LodCity component must be present. An island that is already null is reported with
        // an error log rather than an exception.
        if(needShowDangerIcon)
        {
            GameUtils.TrySetAcitve(CityDangerIcon, false);
        }
        this.gameObject.GetComponent<LodCity>().UnsetIsland();

        if(island != null)
        {
            PoolManager.Despawn(island.gameObject);
            island = null;
        }
        else
        {
            Debug.LogError("DespawnIsland but island is null");
        }
    }

    public void SetPetHabitatState(bool isLocked)
    {
        // Exactly one of the unlocked and locked objects ends up active, and only the active one
        // is moved to petHabitatPos. petHabitatLocked must be set whenever petHabitat is.
        if (petHabitat != null)
        {
            petHabitat.SetActive(!isLocked);
            petHabitatLocked.SetActive(isLocked);
            if (isLocked)
            {
                petHabitatLocked.transform.position = petHabitatPos;
            }
            else
            {
                petHabitat.transform.position = petHabitatPos;
            }
        }
    }

    public void RemoveHabitatCol()
    {
        // Each lookup goes through an intermediate child (PetHall, PetMailbox, egg_nest) that must
        // exist; only the final collider child may be missing.
        Transform petHallCol = petHabitat.transform.FindChild("PetHall").FindChild("PetHallCol");
        if (petHallCol != null)
            UnityEngine.Object.Destroy(petHallCol.gameObject);

        Transform petMailCol = petHabitat.transform.FindChild("PetMailbox").FindChild("PetMailboxCol");
        if (petMailCol != null)
            UnityEngine.Object.Destroy(petMailCol.gameObject);

        Transform petNestCol = petHabitat.transform.FindChild("egg_nest").FindChild("egg_nestCol");
        if (petNestCol != null)
            UnityEngine.Object.Destroy(petNestCol.gameObject);
    }

    public void InitHabitat()
    {
        // The egg nest is turned back on so that the habitat returns in its default layout.
        Transform petNest = petHabitat.transform.FindChild("egg_nest");
        petNest.gameObject.SetActive(true);
    }

    public void RemovePetHabitat()
    {
        // Before despawning, the nest is re-enabled, the colliders are destroyed, and the habitat
        // is switched to its locked layout. The parent object is then despawned and the fields are
        // cleared.
        if (petHabitat != null)
        {
            InitHabitat();
            RemoveHabitatCol();
            //将这个主录下的碰撞盒子也一起销毁, 因为对象池不会
            RemovePetHabitatLockCol();
      
            SetPetHabitatState(true);

            PoolManager.Despawn(petHabitat.transform.parent.gameObject);

            petHabitat = null;
            petHabitatLocked = null;
            petHabitatPos = Vector3.zero;
        }
    }

    public void RemovePetHabitatLockCol()
    {
        // The lock collider is destroyed rather than pooled, and the field is cleared even when it
        // was already null.
        if (petHabitatLockCol != null)
            UnityEngine.Object.Destroy(petHabitatLockCol);
        petHabitatLockCol = null;
    }

    public void InitCityRange()
    {
        if (cityRange == null)
            cityRange = new float[4];

        // The local cityPos hides the member of the same name and uses the transform position.
        // Without a pet habitat, the city position is passed as both points.
        Vector3 cityPos = this.transform.position;
        Vector3 islandPos = petHabitat != null ? petHabitat.transform.position : cityPos;


        cityRange = GameUtils.GetCityRangeRect(cityPos, islandPos, (IslandSlotDir)Dir);
    }

    public void ShowSetPatrolAni()
    {
        // island must be set. The island's own update is switched off while its animation starts,
        // and the stay ship is linked to it.
        GameObject island = this.island.gameObject;
        Island_1P newIsland = island.GetComponent<Island_1P>();
        if (newIsland != null)
        {
            newIsland.isUpdate = false;
            newIsland.initAni();
        }
        if (stayShip != null)
        {
            stayShip.island = newIsland;
            stayShip.initAni();

            // The stay ship sits at a fixed offset from cityPos, slightly below the surface, and
            // stays hidden while TutorialConfig.m_isInDefenceWall is true.
            stayShip.gameObject.transform.position = new Vector3(cityPos.x + 0.555f, -0.18f, cityPos.z + 0.738f);
            GameUtils.TrySetAcitve(stayShip.gameObject, !TutorialConfig.m_isInDefenceWall);

            stayShip.isUpdate = true;
        }
    }

    public void ResetAni()
    {
        // Undoes ShowSetPatrolAni: the island animation position is reset, and the stay ship
        // returns to the same offset at y 0, visible and not updating.
        GameObject island = this.island.gameObject;
        Island_1P newIsland = island.GetComponent<Island_1P>();
        if (newIsland != null)
        {
            newIsland.ResetAniPos();
        }
        if (stayShip != null)
        {
            stayShip.gameObject.transform.position = new Vector3(cityPos.x + 0.555f, 0.0f, cityPos.z + 0.738f);
            GameUtils.TrySetAcitve(stayShip.gameObject, true);
            stayShip.isUpdate = false;

        }
    }

    public void SetPlayerInfo(CPointCity data)
    {
        // Nothing is updated when txt is unassigned. The icons and diplomacy are set before
        // InitPlayerInfo, and the level and expression after it.
        if (txt != null)
        {
            string icon = data.playerIcon;
            int owner = data.owner;
            string[] tmpString = icon.Split((char)0x2);
            int officail = 0;
            int headQIconLV = data.cityLev;
            string titleIcon = data.titleIcon;
            string dpsIcon = data.militaryIcon;
            PlayerInfo info = playerInfo.GetComponent<PlayerInfo>();
            info.SetHeadIcon(icon);
            info.SetTitleIcon(titleIcon);
            info.SetMilitaryIcon(dpsIcon);
            info.SetDiplomacyIcon(owner);
           
            info.InitPlayerInfo();
            info.SetShowLevelIcon(headQIconLV);
            info.SetHallowmasExpression(data.hallowmasExpression);
            // The owner and ZVZ relation from the same data decide the danger icon and the red HQ
            // model.
            CheckShowDanger(owner, data.ZVZRelation);

        }
    }

    public GameObject GetCityTower(int pos)
    {
        Island_1P island_1P = island.GetComponent<Island_1P>();

        if (island_1P == null)
            return null;

        // pos is 1-based: pos 1 gives foundations[0]. Any pos above the foundation count returns
        // null.
        if (pos - 1 >= island_1P.foundations.Length)
            return null;

        GameObject go = island_1P.foundations[pos-1];
        return go;
    }

    public void CloseCityTower(int pos)
    {
        GameObject go = GetCityTower(pos);

        if (go != null)
        {
            FoundationControl foundation = go.GetComponent<FoundationControl>();
            foundation.CloseCityTower();
        }
    }

    public void ShowCityTower(int pos)
    {
        GameObject go = GetCityTower(pos);

        if (go != null)
        {
            FoundationControl foundation = go.GetComponent<FoundationControl>();
            foundation.ShowCityTower();
        }
    }

    public void ShowAllCityTower()
    {
        Island_1P island_1P = island.GetComponent<Island_1P>();

        if (island_1P == null)
            return;

        // Visits pos 1 through the foundation count. Example: 4 foundations give pos 1, 2, 3 and
        // 4.
        for (int i = island_1P.foundations.Length, pos = 1; pos <= i; pos++)
        {
            ShowCityTower(pos);
        }
    }

    public void CloseAllCityTower()
    {
        if (island == null)
            return;

        Island_1P island_1P = island.GetComponent<Island_1P>();

        if (island_1P == null)
            return;
        // Returns early when there is no island; otherwise each foundation is closed through the
        // same 1-based lookup.
        for (int i = island_1P.foundations.Length, pos = 1; pos <= i; pos++)
        {
            CloseCityTower(pos);
        }
    }
}
