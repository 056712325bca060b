/*
 * Builds and refreshes the 3D props around a city point on the world map: the parked mothership,
 * the patrol boat, the flag and the pet habitat with its click colliders. It also applies
 * string-argument updates to city points. The ship and flag setters share one pattern: reuse the
 * pooled object cached on the ForDemoFakeHeadQuaters component or spawn one, parent it under the
 * city object, place it at a fixed offset from cityPos, and flag its LOD helper for one update.
 * SetCityPetHabitat stores the habitat children and position on the component, and
 * SetCityPetHabitatCol, SetCityPetHabitatLockCol and FTE_MoveToPetHabitatPos read them back, so it
 * must run first. Most On... handlers find the point in mapInfo by view tile and position, may
 * update cached point data, and touch scene objects only while the map is shown and not loading.
 */
using System.Collections.Generic;

public partial class WorldMapMgr
{

    /// <summary>
    /// 更新母舰
    /// </summary>
    public void SetStayShip(UnityEngine.GameObject obj, ForDemoFakeHeadQuaters component,
                                      UnityEngine.Vector2 cityPos,int mainShipID,MainShipEquData equipData,
                                      long playerID,bool isMaxStar)
    {
        var terrainMgr = TerrainManager.getInstance();

        // The component caches both the StayShip holder and the mothership model mounted on it. A
        // mainShipID of 0 means no ship is parked, so both are returned to the pool and the
        // references are cleared; the next non-zero call then respawns them from scratch.
        var stayShip  = component.stayShip;
        var stayShipObj = component.stayShipObj;
        if(mainShipID == 0)
        {

            if(stayShipObj != null)
            {
                // The model is despawned before its holder. Its reference is nulled so the
                // model-building block below sees an empty slot next time.
                PoolManager.Despawn(stayShipObj);
                component.stayShipObj = null;
            }

            if(stayShip != null)
            {
                PoolManager.Despawn(stayShip.gameObject);
                component.stayShip = null;
            }

            //本城主界面
            if (playerID == RoleMgr.CurrentRole.playerID
                &&MainCameraController.Instance.curMenuState == 0)
            {
                // The animation reset only runs for the local player's own city while the camera
                // menu state is 0.
                component.ResetAni();
            }

            return;
        }

        // A missing holder is taken from the pool under the name "StayShip". An existing one is
        // reused, keeping the ship id and star flag it stored on its last update.
        if(stayShip == null)
        {
            var newobj = PoolManager.Spawn("StayShip", false);    
            newobj.name = "StayShip";
            stayShip = newobj.GetComponent<StayShip>();
        }

        // If the ship id or the max-star flag differs from the values stored at the end of the
        // previous call, the mounted model is thrown away. The block below then builds the
        // matching one. Unchanged values keep the current model.
        if(stayShip.mainShipID != mainShipID||
            stayShip.isMaxStar != isMaxStar)
        {
            if (component.stayShipObj != null)
            {
                PoolManager.Despawn(component.stayShipObj);
                component.stayShipObj = null;
            }
        }

        // The holder is reparented under the city object every call, so a pooled holder that was
        // parented elsewhere moves with this city.
        var pShip =  stayShip.transform;
        pShip.parent = obj.transform;
        component.stayShip = stayShip;//保存组件

        // Fixed offset from the city's 2D map position, with x mapped to world x and y to world z
        // at height 0. For example, cityPos (10, 20) places the holder at (10.555, 0, 20.738).
        pShip.position = new UnityEngine.Vector3(cityPos.x + 0.555f, 0, cityPos.y + 0.738f);
        //base
        var baseObj = stayShip.transform.Find("Base").gameObject;
        var baseCmp = baseObj.GetComponent<Base>();
        // The Unity object truth test on pMesh skips all model work when the holder has no "Mesh"
        // child.
        var pMesh = baseObj.transform.Find("Mesh");
        // A model is built only when none is cached, which after the comparison above means a
        // first call or a changed ship id or star flag.
        if (pMesh && component.stayShipObj == null)
        {
            // The model comes from the battle config for this ship id and star flag rather than
            // from the pool by name.
            var motherObj = FVBattleConfig.getMarchMainShip(mainShipID, false, false, isMaxStar, true);

            var mother = motherObj.GetComponent<LodMotherShip>();

            if (mother != null)
            {
                // Clears the LOD mothership's update flag so the parked copy does not run its own
                // per-frame update.
                mother.isUpdate = false;
            }

            var moShadow = motherObj.GetComponent<FVMotherShipSetShadowPos>();
            if (moShadow != null)
                moShadow.SetShadowPos(new UnityEngine.Vector3(-0.017f, 0.12f, 0f));

            component.stayShipObj = motherObj;
            // The parked model is shown at 0.85 of its prefab scale.
            motherObj.transform.localScale = new UnityEngine.Vector3( 0.85f,  0.85f,  0.85f);
            motherObj.SetActive(true);

            var mPos = motherObj.transform;
            var pos = pMesh.transform;
            // SetParent with worldPositionStays false keeps local values. The position and
            // rotation are then copied so the model sits exactly on the Mesh anchor.
            mPos.SetParent(pos, false);
            mPos.position = pos.position;
            mPos.rotation = pos.rotation;
        }

        // Weapons are rebuilt from equipData on every call, whether the model is new or reused.
        if (pMesh && component.stayShipObj!= null)
        {
            MainShipMarchWeaponPos weaponPos = component.stayShipObj.GetComponent<MainShipMarchWeaponPos>();
            if (weaponPos != null) weaponPos.CreatWeapon(equipData, false);
        }

        // Requests a single LOD refresh so the moved holder is drawn correctly at the current
        // zoom.
        stayShip.lodStayShip.isNeedUpdateOnce = true;
        
        // 引导阶段 应该控制 隐藏被攻陷城市 上挂起的母舰
        if (playerID == RoleMgr.CurrentRole.playerID)
        {
            // Only for the player's own city, a Lua query is made. If the Lua function is not
            // registered, resultValue stays false and the holder keeps its current active state.
            bool resultValue = false;

            LuaIsInGetMainShip luaIsInGetMainShip = LuaMessageWrapper.Instance.GetLuaFunction<LuaIsInGetMainShip>(LuaMessageID.IsInGetMainShip);
            if (luaIsInGetMainShip != null)
            {
                resultValue = luaIsInGetMainShip();
            }

            if (resultValue)
            {
                // When Lua reports true, the whole holder, model included, is deactivated.
                GameUtils.TrySetAcitve(pShip.gameObject, false);
            }
        }
        if (playerID == RoleMgr.CurrentRole.playerID 
            && MainCameraController.Instance.curMenuState == 0)
        {
            // The stored id and star flag still hold the previous values here, because they are
            // only written at the end. The patrol animation therefore plays on a change, or while
            // TutorialConfig.m_isInDefenceWall is set.
            if(component.stayShip.mainShipID != mainShipID||
               component.stayShip.isMaxStar != isMaxStar||
                TutorialConfig.m_isInDefenceWall)
            {
                component.ShowSetPatrolAni();
            }
        }
        
        // Written last so that both the model-rebuild check and the animation check above compare
        // against the old values.
        component.stayShip.mainShipID = mainShipID;
        component.stayShip.isMaxStar = isMaxStar;
    }

    /// <summary>
    /// 更新巡逻船
    /// </summary>
    public void SetPatrolShip(UnityEngine.GameObject obj, ForDemoFakeHeadQuaters component, UnityEngine.Vector2 cityPos)
    {
        var terrainMgr = TerrainManager.getInstance();
        // The same reuse-or-spawn rule as the mothership, using the "PatrolShip" pool entry.
        var patrolShip = component.patrolShip;

        if (patrolShip == null)
        {
            var newobj = PoolManager.Spawn("PatrolShip", false);
            newobj.name = "PatrolShip";
            patrolShip = newobj.GetComponent<PatrolShip>();
            // The 3.5 scale is applied only to a freshly spawned boat; a reused one keeps whatever
            // scale it already has.
            patrolShip.transform.localScale = new UnityEngine.Vector3(3.5f, 3.5f, 3.5f);
        }



        // Reparenting and caching on the component happen every call, so a later call finds and
        // reuses this boat.
        var pShip = patrolShip.transform;
        pShip.parent = obj.transform;
        component.patrolShip = patrolShip;

        // The boat floats 2 units above the top of the city tile plus its base.
        var shipHeight = CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight + 2;
        // The four patrol corners form a rectangle beside the city. x is cityPos.x - 2.439 or
        // cityPos.x - 0.382, and z is cityPos.y + 0.198 or cityPos.y + 3.033. This local value is
        // the near-left corner.
        var patrolPos1 = new UnityEngine.Vector3(cityPos.x - 1.043f - 0.01f - 0.886f - 0.5f, shipHeight, cityPos.y + 0.193f + 0.005f);
        // The far-left corner, with z 2.835 beyond the near edge.
        patrolShip.patrolPos1 = new UnityEngine.Vector3(cityPos.x - 1.043f - 0.01f - 0.886f - 0.5f, shipHeight, cityPos.y + 0.193f + 0.005f + 1.835f + 1);
        // patrolPos2 receives the near-left corner computed just above.
        patrolShip.patrolPos2 = patrolPos1;
        // The near-right corner: -1.043 - 0.01 + 0.671 gives x = cityPos.x - 0.382.
        patrolShip.patrolPos3 = new UnityEngine.Vector3(cityPos.x - 1.043f - 0.01f + 0.671f, shipHeight, cityPos.y + 0.193f + 0.005f);
        patrolShip.patrolPos4 = new UnityEngine.Vector3(cityPos.x - 1.043f - 0.01f + 0.671f, shipHeight, cityPos.y + 0.193f + 0.005f + 1.835f + 1);
        // The boat starts at the far-left corner, the same point as patrolPos1.
        pShip.position = new UnityEngine.Vector3(cityPos.x - 1.043f - 0.01f - 0.886f - 0.5f, shipHeight, cityPos.y + 0.193f + 0.005f + 1.835f + 1);
        // centerPos is taken from the start position just set, so it equals patrolPos1.
        patrolShip.centerPos = pShip.position;

        //base
        var baseObj = patrolShip.transform.Find("Base").gameObject;
        var baseCmp = baseObj.GetComponent<Base>();
        var patrolPrefabName = "FVMotherShip4";
        var pMesh = baseObj.transform.Find("Mesh");
       
        // The boat model is built once per component and reused afterwards. It comes from the pool
        // under a fixed prefab name.
        if (pMesh && patrolPrefabName != null && component.patrolShipObj == null)
        {
            var motherObj = PoolManager.Spawn(patrolPrefabName, false);
            component.patrolShipObj = motherObj;
            // The boat model is shown at 0.25 of its prefab scale. Combined with the 3.5 holder
            // scale, that is 0.875 relative to the city object.
            motherObj.transform.localScale = new UnityEngine.Vector3(0.25f, 0.25f, 0.25f);
            motherObj.SetActive(true);

            var mPos = motherObj.transform;
            var pos = pMesh.transform;
            // Same mounting as the mothership: keep local values, then copy world position and
            // rotation from the Mesh anchor.
            mPos.SetParent(pos, false);
            mPos.position = pos.position;
            mPos.rotation = pos.rotation;
        } 

        // Called after all four corners and centerPos are assigned, since those are the values it
        // works from.
        patrolShip.SetMovePos(); 
        patrolShip.lodPatrolShip.isNeedUpdateOnce = true;
    }

    /// <summary>
    /// 设定城市旗帜
    /// </summary>
    public void SetCityFlag(UnityEngine.GameObject obj, int islandPos, int islandType, int slotId,
                                   ForDemoFakeHeadQuaters component, UnityEngine.Vector2 cityPos, int flagId)
    {
        var terrainMgr = TerrainManager.getInstance();
        var cityFlag = component.cityFlag;
        if (cityFlag == null)
        {
            // A flag spawned here gets the city's cached transform as its LOD anchor. Reused flags
            // keep the anchor they already have.
            var newobj = PoolManager.Spawn("CityFlag", false);
            newobj.name = "CityFlag";
            cityFlag = newobj.GetComponent<CityFlag>();
            cityFlag.lodCityFlag.anchorPoint = component.cacheTrans;
        }
        // flagId is treated as 1-based: flagId 1 selects index 0. The national-flag handler below
        // applies the same minus one.
        cityFlag.SetFlag(flagId - 1);//设定图片
        var pCityFlag = cityFlag.transform;
        pCityFlag.parent = obj.transform;
        component.cityFlag = cityFlag;//保存组件

        //设定位置
        UnityEngine.Vector2 pos = terrainMgr.GetFlagOffPos(1001, 7);
        float height = CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight;
        // The offset lookup uses fixed arguments rather than islandType and slotId, so every
        // city's flag gets the same offset at tile-plus-base height.
        UnityEngine.Vector3 userPos = new UnityEngine.Vector3(cityPos.x + pos.x, height, cityPos.y + pos.y);

        // The chained assignment stores the same point as the LOD config position and the live
        // position, so LOD updates start from the placed spot.
        cityFlag.lodCityFlag.configPos = pCityFlag.position = new UnityEngine.Vector3(userPos.x, height, userPos.z);
        // The LOD refresh request is set before the slot direction, keeping the order the existing
        // comment asks for.
        cityFlag.lodCityFlag.isNeedUpdateOnce = true;
        //位置要在更新lod之后改变
        cityFlag.lodCityFlag.slotDir = terrainMgr.GetSlotDir(islandType, slotId);
    }

    //宠物
    public void SetCityPetHabitat(UnityEngine.GameObject obj, int islandPos, int islandType, int slotId,
        ForDemoFakeHeadQuaters component, UnityEngine.Vector2 cityPos)
    {
        // A new habitat is taken from the pool on each call; nothing cached on the component is
        // reused here.
        UnityEngine.GameObject habitatObj = PoolManager.Spawn("PetHabitat", false);
        habitatObj.SetActive(true);
        habitatObj.transform.localScale = new UnityEngine.Vector3(0.75f, 0.75f, 0.75f);
        UnityEngine.Transform habitatTrans = habitatObj.transform;
        habitatTrans.parent = obj.transform;
        // The habitat's unlocked and locked child objects are stored on the component. Later state
        // changes and collider methods work on these two objects.
        PetHabitat petObj = habitatTrans.GetComponent<PetHabitat>();
        UnityEngine.GameObject unlockObj = petObj.GetPetHabitatUnLock();
        UnityEngine.GameObject lockObj = petObj.GetpetHabitatLocked();
        component.petHabitat = unlockObj;
        component.petHabitatLocked = lockObj;

        
        // Unlike the flag, the habitat offset depends on islandType and slotId. The height is a
        // fixed 0.19.
        UnityEngine.Vector2 petOffsetPos = TerrainManager.getInstance().GetPetOffPos(islandType, slotId);
        float petheight = 0.19f;
        // This position is later read by the lock collider setup and by the camera move in
        // FTE_MoveToPetHabitatPos.
        component.petHabitatPos = new UnityEngine.Vector3(cityPos.x + petOffsetPos.x, petheight, cityPos.y + petOffsetPos.y);
        habitatTrans.position = new UnityEngine.Vector3(component.petHabitatPos.x, petheight, component.petHabitatPos.z);

        //add 伙伴之家 信箱 宠物蛋坞 碰撞点击
        if (component.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            // For the player's own city, the lock collider is removed first. Three click colliders
            // are then added on the unlocked habitat.
            component.RemovePetHabitatLockCol();
            // Each collider is a new child under a named part with identity local transform. It
            // uses the "CityBigObject" layer, a kinematic, gravity-free and fully frozen
            // rigidbody, and a small box.
            UnityEngine.GameObject objCol = new UnityEngine.GameObject("PetHallCol");
            UnityEngine.Transform objColTrans = objCol.transform;
            objColTrans.parent = unlockObj.transform.FindChild("PetHall");
            objColTrans.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            objColTrans.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
            objColTrans.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            var petHallLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            objCol.layer = petHallLayer;
            // Kinematic with all position and rotation axes frozen, so physics never moves the
            // collider. It only exists to receive clicks.
            var rigidBody = objCol.AddComponent<UnityEngine.Rigidbody>();
            rigidBody.isKinematic = true;
            rigidBody.useGravity = false;
            rigidBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxCollider = objCol.AddComponent<UnityEngine.BoxCollider>();
            // The hall box is 0.1 on each side, shifted slightly off the part's pivot in x and z.
            boxCollider.center = new UnityEngine.Vector3(0.033f, 0, -0.03f);
            boxCollider.size = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);

            // The mailbox collider uses the same setup with a 0.05 box.
            UnityEngine.GameObject objMailboxCol = new UnityEngine.GameObject("PetMailboxCol");
            UnityEngine.Transform objMailboxColTrans = objMailboxCol.transform;
            objMailboxColTrans.parent = unlockObj.transform.FindChild("PetMailbox");
            objMailboxColTrans.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            objMailboxColTrans.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
            objMailboxColTrans.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            var petMailboxLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            objMailboxCol.layer = petMailboxLayer;
            var rigidMailboxBody = objMailboxCol.AddComponent<UnityEngine.Rigidbody>();
            rigidMailboxBody.isKinematic = true;
            rigidMailboxBody.useGravity = false;
            rigidMailboxBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxMailboxCollider = objMailboxCol.AddComponent<UnityEngine.BoxCollider>();
            boxMailboxCollider.center = new UnityEngine.Vector3(0.018f, 0, -0.018f);
            boxMailboxCollider.size = new UnityEngine.Vector3(0.05f, 0.05f, 0.05f);

            // The egg nest collider uses the same setup with a centered 0.06 box.
            UnityEngine.GameObject objEggNestCol = new UnityEngine.GameObject("egg_nestCol");
            UnityEngine.Transform objEggNestColTrans = objEggNestCol.transform;
            objEggNestColTrans.parent = unlockObj.transform.FindChild("egg_nest");
            objEggNestColTrans.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            objEggNestColTrans.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
            objEggNestColTrans.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            var eggNestLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            objEggNestCol.layer = eggNestLayer;
            var rigidEggNestBody = objEggNestCol.gameObject.AddComponent<UnityEngine.Rigidbody>();
            rigidEggNestBody.isKinematic = true;
            rigidEggNestBody.useGravity = false;
            rigidEggNestBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxEggNestCollider = objEggNestCol.gameObject.AddComponent<UnityEngine.BoxCollider>();
            boxEggNestCollider.center = new UnityEngine.Vector3(0, 0, 0);
            boxEggNestCollider.size = new UnityEngine.Vector3(0.06f, 0.06f, 0.06f);
        }
        
        // 默认未打开状态
        unlockObj.SetActive(false);
        // Neither child is left visible after this method. The refresh methods below show a state
        // through component.SetPetHabitatState.
        lockObj.SetActive(false);
    }

    /// <summary>
    /// 添加伙伴之家碰撞体
    /// </summary>
    public void SetCityPetHabitatCol(ForDemoFakeHeadQuaters component)
    {
        // Reads the unlocked habitat stored by SetCityPetHabitat, so that method must have run for
        // this component.
        UnityEngine.GameObject habitatObj = component.petHabitat;
        //add 伙伴之家 信箱 碰撞点击
        if (component.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            // Same hall and mailbox colliders as in SetCityPetHabitat, without the egg nest. New
            // collider objects are created on each call.
            component.RemovePetHabitatLockCol();
            UnityEngine.GameObject objCol = new UnityEngine.GameObject("PetHallCol");
            UnityEngine.Transform objColTrans = objCol.transform;
            objColTrans.parent = habitatObj.transform.FindChild("PetHall");
            objColTrans.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            objColTrans.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
            objColTrans.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            var petHallLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            objCol.layer = petHallLayer;
            var rigidBody = objCol.AddComponent<UnityEngine.Rigidbody>();
            rigidBody.isKinematic = true;
            rigidBody.useGravity = false;
            rigidBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxCollider = objCol.AddComponent<UnityEngine.BoxCollider>();
            boxCollider.center = new UnityEngine.Vector3(0.033f, 0, -0.03f);
            boxCollider.size = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);

            UnityEngine.GameObject objMailboxCol = new UnityEngine.GameObject("PetMailboxCol");
            UnityEngine.Transform objMailboxColTrans = objMailboxCol.transform;
            objMailboxColTrans.parent = habitatObj.transform.FindChild("PetMailbox");
            objMailboxColTrans.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
            objMailboxColTrans.localPosition = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
            objMailboxColTrans.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            var petMailboxLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            objMailboxCol.layer = petMailboxLayer;
            var rigidMailboxBody = objMailboxCol.AddComponent<UnityEngine.Rigidbody>();
            rigidMailboxBody.isKinematic = true;
            rigidMailboxBody.useGravity = false;
            rigidMailboxBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxMailboxCollider = objMailboxCol.AddComponent<UnityEngine.BoxCollider>();
            boxMailboxCollider.center = new UnityEngine.Vector3(0.018f, 0, -0.018f);
            boxMailboxCollider.size = new UnityEngine.Vector3(0.05f, 0.05f, 0.05f);
        }
    }

    /// <summary>
    /// 添加解锁碰撞点击
    /// </summary>
    public void SetCityPetHabitatLockCol(UnityEngine.GameObject obj, int islandPos, int islandType, int slotId,
                                                 ForDemoFakeHeadQuaters component, UnityEngine.Vector2 cityPos)
    {
        //根据宠物栖息堡创建碰撞的物体,替换宠物栖息堡组件的碰撞体
        if (component.petHabitatLockCol == null)
        {
            // The lock collider is created once per component. Later calls take the else branch,
            // which only reparents and repositions the existing object.
            var lockCol = new UnityEngine.GameObject("PetHabitatLockCol");
            //+base高
            var height = CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight;
            component.petHabitatLockCol = lockCol;
            lockCol.transform.parent = obj.transform;
            // The z scale of 2 doubles the box's depth. The 0.2 × 0.2 × 0.1 box becomes 0.2 on all
            // three axes before any parent scale applies.
            lockCol.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 2f);
            lockCol.transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            // Uses the stored habitat x and z but sits at tile-plus-base height rather than the
            // habitat's 0.19.
            lockCol.transform.position = new UnityEngine.Vector3(component.petHabitatPos.x, height, component.petHabitatPos.z);
           

            var petHallLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            lockCol.layer = petHallLayer;
            var rigidBody = lockCol.gameObject.AddComponent<UnityEngine.Rigidbody>();
            rigidBody.isKinematic = true;
            rigidBody.useGravity = false;
            rigidBody.constraints = UnityEngine.RigidbodyConstraints.FreezePosition | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY | UnityEngine.RigidbodyConstraints.FreezeRotationZ;
            var boxCollider = lockCol.gameObject.AddComponent<UnityEngine.BoxCollider>();
            boxCollider.center = new UnityEngine.Vector3(0, 0, 0);
            boxCollider.size = new UnityEngine.Vector3(0.2f, 0.2f, 0.1f);
        }
        else
        {
            // The reused collider already has its rigidbody and box, so only its parent, transform
            // and layer are refreshed.
            var lockCol = component.petHabitatLockCol;

            //+base高
            var height = CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight;

            lockCol.transform.parent = obj.transform;
            lockCol.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 2f);
            lockCol.transform.localRotation = UnityEngine.Quaternion.Euler(0.0f, 0.0f, 0.0f);
            lockCol.transform.position = new UnityEngine.Vector3(component.petHabitatPos.x, height, component.petHabitatPos.z);

            var petHallLayer = UnityEngine.LayerMask.NameToLayer("CityBigObject");
            lockCol.layer = petHallLayer;
        }
    }

    //刷新宠物栖息堡
    public void SetCityPetHabitatOnRefresh(int pos)
    {
        // Points are grouped in mapInfo by view tile, then keyed by map position. Both lookups
        // must succeed or nothing happens.
        int viewTile = WorldMapConfig.PosToViewTile(pos);
        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTile, out subMapInfo))
        {
            CPointBase cPointBase;
            if (subMapInfo.TryGetValue(pos, out cPointBase))
            {
                string pointType = cPointBase.pointType;
                // Acts only on "City" points that are visible on a fully loaded map. That type
                // check is what makes the cast to CPointCity below meaningful.
                if (Loading.IsMap && !Loading.IsLoading && IsNeedShow(pos) && pointType == "City")
                {
                    CPointCity cPointCity = cPointBase as CPointCity;
                    UnityEngine.GameObject pointObj = GetOceanPointByInfo(cPointBase, false, true);

                    //根据有无宠物和有无岛判断
                    int ishasPet = cPointCity.hasPet;
                    int islandPos = cPointCity.islandPos;
                    ForDemoFakeHeadQuaters component = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                    // The habitat is switched to its unlocked state only when the city has a pet,
                    // sits on an island (non-zero position) and the tutorial is not offline.
                    if (ishasPet != 0 && islandPos != 0 && (!TutorialMgr.getInstance().IsTutorialOffLine()))
                    {
                        component.SetPetHabitatState(false);
                    }
                }
            }
        }
    }


    //设置自己的解锁状态
    public void SetMycityPetHabitatState(bool isLocked)
    {
        // Works only on the local player's own city object.
        ForDemoFakeHeadQuaters component = utilsMyCity.myCity.GetComponent<ForDemoFakeHeadQuaters>();
        if (component != null)
        {
            // The pet manager is told the new egg state before the unlock effect is placed. It is
            // told again after, just before the habitat view changes.
            Singleton<PetManager>.getInstance().FTE_SetEggState(isLocked);//刷新解锁状态
            //做动画
            if (!isLocked)
            {
                // On unlock, a level-up particle is created at the player's pet hall, parented to
                // the city, and destroyed after one second.
                UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapParticle", "building_lvup_001", true)) as UnityEngine.GameObject;
                obj.name = "unlockAnim";
                UnityEngine.Transform objtrans = obj.transform;
                objtrans.parent = component.gameObject.transform;
                objtrans.position = Singleton<PetManager>.getInstance().GetMyPetHallTrans().position;
                UnityEngine.Object.Destroy(obj, 1.0f);
            }

            Singleton<PetManager>.getInstance().FTE_SetEggState(isLocked);
            component.SetPetHabitatState(isLocked);
        }
    }

    public void FTE_MoveToPetHabitatPos()
    {
        ForDemoFakeHeadQuaters component = utilsMyCity.myCity.GetComponent<ForDemoFakeHeadQuaters>();
        if (component != null)
        {
            if (component.petHabitat != null)
            {
                // The stored 3D habitat position maps to the camera's 2D target as (x, z).
                UnityEngine.Vector2 moveToPos = new UnityEngine.Vector2(component.petHabitatPos.x, component.petHabitatPos.z);
                CameraUtils.Instance.MoveToPositionCity(moveToPos);
            }
        }
    }
    #region scenMove

    //------------------------------------------
    //锁定城堡时摄像机的动作
    //------------------------------------------
    private void FocusToCenterTower()
    {
        // Runs as the zoom callback and reads worldCenterTowerPos, which MoveToCenterTower sets
        // before starting the zoom.
        CameraUtils.Instance.MoveToPosition(worldCenterTowerPos, false, 0.2f, null, null,0.5f,0.5f);
    }

    public void MoveToCenterTower(int x, int y, float heigh)
    {
        // Stored in a field because the focus move happens later, when the zoom finishes and calls
        // FocusToCenterTower.
        this.worldCenterTowerPos = WorldMapConfig.CoordinateToPos(new UnityEngine.Vector2(x, y));

        // Any running camera motion is stopped before the zoom starts.
        CameraUtils.Instance.StopCamera();

        CameraUtils.Instance.ZoomToDis(heigh, FocusToCenterTower);
    }

    //------------------------------------------
    //摄像机锁定到自己的城堡，不会提高镜头，重连或者从母舰退出的时候调用
    //------------------------------------------
    public void BackToMyCity(int pos)
    {
        // Converts the map position straight to a 2D world point, then zooms in on the player's
        // city.
        UnityEngine.Vector2 posTmp = WorldMapConfig.CoordinateToPos(pos);
        CameraUtils.Instance.MoveToPosition(posTmp, true, 0.2f, null,null, 0.5f, 0.5f);
        //拉近到自己的城市
        CameraUtils.Instance.MapMoveAndZoomToMyCity();
        
    }
    #endregion

    public void TrySetMesh(UnityEngine.GameObject obj)
    {

    }

    public UnityEngine.GameObject RunParticle(int pos, string particle, UnityEngine.Vector3 offset)
    {
        int x, y;
        // Decodes the map key into grid x and y, converts them to a 2D world point, and lifts it
        // to y = 0 before delegating.
        WorldMapConfig.DecMapKey(pos, out x, out y);
        UnityEngine.Vector2 posV2 = WorldMapConfig.CoordinateToPos(new UnityEngine.Vector2(x, y));

        UnityEngine.Vector3 posV3 = new UnityEngine.Vector3(posV2.x, 0, posV2.y);
        return RunParticle(posV3, particle, offset);
    }

    public UnityEngine.GameObject RunParticle(UnityEngine.Vector3 pos, string particle, UnityEngine.Vector3 offset)
    {
        // A new particle instance is created on each call and returned. Nothing here destroys it.
        UnityEngine.GameObject particleInstance = UnityEngine.Object.Instantiate(TerrainManager.getInstance().GetMapParticlePrefabByName(particle)) as UnityEngine.GameObject;
        particleInstance.transform.position = pos + offset;
        return particleInstance;
    }

    //当建筑改变等级时，修改对象中的等级图片
    //按顺序：advenId,viewTileIndex,city.level
    public void OnCityLevelChanged(int mapId, string[] arg)
    {
        // Arguments follow the documented order. int.Parse throws if any of the three strings is
        // not an integer.
        int advenId = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);
        int citylevel = int.Parse(arg[2]);

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;
            CPointCity cPointCity = cPointBase as CPointCity;
            // The cached level is updated even when the map is not shown, so the cache stays
            // current while the scene is idle.
            cPointCity.level = citylevel;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                if (subMapInfo.ContainsKey(advenId))
                {
                    string objectName = cPointCity.gameObjectName;
                    // Points with an empty object name have no scene object to update.
                    if (objectName != string.Empty)
                    {
                        UnityEngine.GameObject pointObj = FindPointObject(objectName);
                        if (pointObj != null)
                        {
                            ForDemoFakeBase forDemoFakeBase = pointObj.GetComponent<ForDemoFakeBase>();
                            // The level badge on the scene object is refreshed with the new level.
                            forDemoFakeBase.SetLevelNumber(citylevel, "Resource_Lv_Point");
                        }
                    }
                }
            }
        }
    }

    public void OnOceanPointBattleEnd(string[] arg)
    {
        // Arguments are the map position and the view tile index.
        int pos = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(pos, out cPointBase)) return;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeBase forDemoFakeBase = pointObj.GetComponent<ForDemoFakeBase>();
                        // Clearing battleID to 0 marks the point's battle as over on its scene
                        // object.
                        forDemoFakeBase.battleID = 0;
                    }
                }
            }
        }
    }

    public void OnOceanPointScoutChanged(string[] arg)
    {
        int pos = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);
        int isScout = int.Parse(arg[2]);

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(pos, out cPointBase)) return;
            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeBase forDemoFakeBase = pointObj.GetComponent<ForDemoFakeBase>();

                        // Any positive value turns the scout state on; zero or negative turns it
                        // off.
                        if (isScout > 0)
                        {
                            forDemoFakeBase.SetScoutState(true);
                        }
                        else
                        {
                            forDemoFakeBase.SetScoutState(false);
                        }
                    }
                }
            }
        }
    }

    //设置建筑名state
    //按顺序：unionID,unionShortName,unionIcon,cityName,advenID,viewTileIndex,owner
    public void OnCityNameChanged(int mapId, string[] arg)
    {
        // Seven arguments in the documented order. long.Parse and int.Parse throw on malformed
        // input.
        long unionIDTmp = long.Parse(arg[0]);
        string shortName = arg[1];
        int unionIcon = int.Parse(arg[2]);
        string cityName = arg[3];
        int advenId = int.Parse(arg[4]);
        int viewTileIndex = int.Parse(arg[5]);
        int ownerTmp = int.Parse(arg[6]);

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;
            // The cached city is updated before any scene work, so it holds the new name, union
            // and owner even when the map is not shown.
            CPointCity cPointCity = cPointBase as CPointCity;
            cPointCity.name = cityName;
            cPointCity.unionID = unionIDTmp;
            cPointCity.unionFlag = shortName;
            cPointCity.owner = ownerTmp;
            cPointCity.unionIcon = unionIcon;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointCity.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                        // The owner is copied to the scene component first, because the name color
                        // is chosen from it.
                        forDemoFakeHeadQuaters.owner = cPointCity.owner;
                        //设置颜色
                        UnityEngine.Color colorTmp = MiniMapMgr.GetTxtColorByOwner(forDemoFakeHeadQuaters.owner,true, cPointCity.unionSide);
                        
                        // The label takes the owner-based color and shows the union short name
                        // with the city name.
                        TxtBtn txtBtn = forDemoFakeHeadQuaters.txt.GetComponent<TxtBtn>();
                        txtBtn.SetColor(colorTmp);
                        txtBtn.ChangeName(shortName, cityName);
                        //联盟旗帜
                        UnionIcon unionIconCmp = forDemoFakeHeadQuaters.unionIconBase.GetComponent<UnionIcon>();
                        // A union id of 0 means no union, so the icon is hidden.
                        if (unionIDTmp == 0)
                        {
                            unionIconCmp.SetShowIcon(false);
                        }
                        else
                        {
                            // With a union, the icon image is assigned through SetUnionIcon. The
                            // branch still leaves the icon hidden and its base object inactive.
                            unionIconCmp.SetShowIcon(false);
                            WorldMapMgr.SetUnionIcon(unionIconCmp, unionIcon);

                            forDemoFakeHeadQuaters.unionIconBase.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public void OnCityPlayerNationalFlagChanged(string[] arg)
    {
        // Arguments are player id, player name and a 1-based flag number, which becomes a 0-based
        // index here. For example, 3 becomes 2.
        long playerID = long.Parse(arg[0]);
        string playerName = arg[1];
        int nationalFlag = int.Parse(arg[2]) - 1;

        // Scans all loaded cities linearly and stops at the first city owned by this player.
        for(int i=0;i<m_allCitys.Count;i++)
        {
            ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = m_allCitys[i] as ForDemoFakeHeadQuaters;
            if (forDemoFakeHeadQuaters.playerID == playerID)
            {
                if (forDemoFakeHeadQuaters.cityFlag != null)
                {
                    forDemoFakeHeadQuaters.cityFlag.SetFlag(nationalFlag);
                }
                // Returns after the first match, even when that city has no flag to update.
                return;
            }
            
        }
        
    }

    public void OnCityPlayerIconChanged(string[] arg)
    {
        //advenId,viewTileIndex,playerIcon
        int advenId = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);

        string playerIconStr = arg[2];

        string[] newKey = playerIconStr.Split(new char[] { '\u0002' });

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                        if (forDemoFakeHeadQuaters != null)
                        {
                            PlayerInfo playerInfo = forDemoFakeHeadQuaters.playerInfo.GetComponent<PlayerInfo>();
                            if (playerInfo != null)
                            {
                                // The raw icon string is passed as received.
                                playerInfo.SetHeadIcon(playerIconStr);
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnCityPlayerMilitaryChanged(string[] arg)
    {
        // Arguments are position, view tile index and military string.
        int advenId = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);

        string playerMilitaryStr = arg[2];

        string[] newKey = playerMilitaryStr.Split(new char[] { '\u0002' });

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                        if (forDemoFakeHeadQuaters != null)
                        {
                            PlayerInfo playerInfo = forDemoFakeHeadQuaters.playerInfo.GetComponent<PlayerInfo>();
                            if (playerInfo != null)
                            {
                                // The raw military string is passed as received.
                                playerInfo.SetMilitaryIcon(playerMilitaryStr);
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnCityPlayerTitleIconChanged(string[] arg)
    {
        // Arguments are position, view tile index and title icon string.
        int advenId = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);

        string playerTitleIconStr = arg[2];

        string[] newKey = playerTitleIconStr.Split(new char[] { '\u0002' });

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                        if (forDemoFakeHeadQuaters != null)
                        {
                            PlayerInfo playerInfo = forDemoFakeHeadQuaters.playerInfo.GetComponent<PlayerInfo>();
                            if (playerInfo != null)
                            {
                                // The raw title icon string is passed as received.
                                playerInfo.SetTitleIcon(playerTitleIconStr);
                            }
                        }
                    }
                }
            }
        }
    }

    public void OnHallowmasExpressionChanged(string[] arg)
    {
        int advenId = int.Parse(arg[0]);
        int viewTileIndex = int.Parse(arg[1]);
        // The third and fourth arguments are parsed as doubles into a two-element array.
        // double.Parse throws on malformed input.
        double[] position = new double[2];
        position[0] = double.Parse(arg[2]);
        position[1] = double.Parse(arg[3]);

        Dictionary<int, CPointBase> subMapInfo;
        if (mapInfo.TryGetValue(viewTileIndex, out subMapInfo))
        {
            CPointBase cPointBase;
            if (!subMapInfo.TryGetValue(advenId, out cPointBase)) return;

            if (Loading.IsMap && !Loading.IsLoading)
            {
                string objectName = cPointBase.gameObjectName;
                if (objectName != string.Empty)
                {
                    UnityEngine.GameObject pointObj = FindPointObject(objectName);
                    if (pointObj != null)
                    {
                        ForDemoFakeHeadQuaters forDemoFakeHeadQuaters = pointObj.GetComponent<ForDemoFakeHeadQuaters>();
                        if (forDemoFakeHeadQuaters != null)
                        {
                            PlayerInfo playerInfo = forDemoFakeHeadQuaters.playerInfo.GetComponent<PlayerInfo>();
                            if (playerInfo != null)
                            { 
                                // The parsed pair is passed to the player info as the expression
                                // position.
                                playerInfo.SetHallowmasExpression(position);
                            }
                        }
                    }
                }
            }
        }
    }

}
