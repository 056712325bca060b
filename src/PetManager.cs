/*
 * Keeps every pet of the city that is shown in one list and drives their spawning, placement,
 * selection, sound, animation and asset loading, with most requests either coming from or reported
 * to Lua through LuaMessageMgr and LuaMessageWrapper. SetPetHomePos must run before placement or
 * view checks: it fixes the home rectangle, builds the polygon that CheckInView tests against the
 * camera view, and fills the building and big-animation obstacle tables that the placement and
 * clear-area checks read. Pets join m_allPets only through CreateNewPet and are looked up by id
 * with a linear scan. m_selectId holds the single selected pet, with 0 meaning none, and selection
 * changes mute or restore the other pets' sounds. Asset loading goes through a per-id state cache,
 * and Lua is sent "OnPetLoadEnd" once a bundle is ready.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class PetManager :   Singleton<PetManager>
{
    /// <summary>
    /// Negative ids that stand in for the habitat buildings wherever a building dbID is expected;
    /// they are cast to long before comparison.
    /// </summary>
    public enum PetBuildID
    {
        PetMailBox = -2901,         //宠物信箱
        PetHall = -2902,            //宠物大厅
        PetEggNest = -2903,         //宠蛋窝
        PetLocked = -2904,          //锁住宠物
    }
			
    /// <summary>
    /// Besides its name, this value also scales the home size in SetPetHomePos.
    /// </summary>
    public const float m_VOSoundIntervalTime = 12f;
    // all loaded pets
    public List<PetBase> m_allPets;
	// parent of all pets.
	public GameObject m_allPetsParent;

    /// <summary>
    /// Centre of the pet home in world space; building and special-animation positions are stored
    /// relative to it and added back when tested.
    /// </summary>
    public Vector3 m_petHomePos;
    /// <summary>
    /// Four corners of the home rectangle, written by SetPetHomePos in the order (-w,-h), (+w,-h),
    /// (+w,+h), (-w,+h) on the x/z plane.
    /// </summary>
    public Vector3[] m_petHomeRect;
    private CPolygon m_petHomePolygon;
    /// <summary>
    /// Half extents of the home along x and z, not full sizes; random positions are drawn from
    /// minus to plus these values around the home centre.
    /// </summary>
    public float homeWidth;
    public float homeHeight;

    /// <summary>
    /// Id of the selected pet, or 0 when no pet is selected; CheckClickPet and OnPetUnSelected
    /// branch on that 0.
    /// </summary>
    public int m_selectId;
    /// <summary>
    /// Owner of the city currently shown; compared with RoleMgr.CurrentRole.playerID to tell the
    /// player's own pets from another player's.
    /// </summary>
    public long m_playerID;
    /// <summary>
    /// Overwritten by every InitPetCharacterAnims call, so one pair of values is shared by all
    /// pets.
    /// </summary>
    public int m_petStandby_min;
    public int m_petStandby_max;


    // load cache
    Dictionary<int, EPetLoadState> m_isPetLoad;


    // habit cnfig
    public Dictionary<string, Vector3> m_petHabitatPos;
    /// <summary>
    /// Fixed obstacles of the habitat, keyed by name, with positions relative to m_petHomePos;
    /// rebuilt by InitPetHabitParam.
    /// </summary>
    public Dictionary<string, petHabitatBuildingAttr> m_petHabitatBuildingAttr;
    /// <summary>
    /// Areas reserved for pets that play a special animation, keyed by pet id; HasClearAreaToPlay
    /// adds entries and RemoveSpecialArea removes them.
    /// </summary>
    public Dictionary<int, petHabitatBigAnimAttr> m_petHabitatBigAnimAttr;
    /// <summary>
    /// Per pet id, animation names grouped by the prefix before the underscore, as built by
    /// InitPetCharacterAnims.
    /// </summary>
    public Dictionary<int, Dictionary<string, List<string>>> m_petPetCharacterAnims;
    //四个象限出现概率
    public Dictionary<int, int> curPartPetNumAndProb;
	
    /// <summary>
    /// Per pet id, a two-item array of { clickTime, clickPlay }, stored only the first time a pet's
    /// configuration arrives.
    /// </summary>
    public Dictionary<int, int[]> m_petClickConfig;
    
   
    public float m_curPlaySoundTime = 0f;
    public float m_lastPlaySoundTime = 0f;
    public bool isInview;
    public PetManager()
    {
        // Init runs from the constructor, so all collections exist before any other member is
        // used.
        Init();
    }
		
	
	
	/// <summary>
	/// Creates the "AllPets" root lazily; Unity's overloaded null test also treats a destroyed
	/// object as null, so a destroyed root is recreated on the next read.
	/// </summary>
	public GameObject allPetsParent {
		get {
			if(m_allPetsParent == null)
			{
				m_allPetsParent = new GameObject("AllPets");
				return m_allPetsParent;
			}
			return m_allPetsParent;
		}
		set{ m_allPetsParent = value;}
	}
   public void Init()
    {
        // On first construction m_allPets is still null and RemoveAllPets returns at once; on a
        // later Init it destroys the existing pet objects before the list is replaced.
        RemoveAllPets();
        m_petHomePolygon = new CPolygon();
        m_allPets = new List<PetBase>();
        m_petHomeRect = new Vector3[4];
        m_isPetLoad = new Dictionary<int, EPetLoadState>();
        m_petPetCharacterAnims = new Dictionary<int, Dictionary<string, List<string>>>();
        // Resets the four quadrant probabilities to their defaults.
        InitQuadrantProb();
        m_selectId = 0;
        m_petClickConfig = new Dictionary<int, int[]>();
    }

    public void Unload()
    {
        // Only empties the list; the pet GameObjects are not destroyed here, unlike in
        // RemoveAllPets.
        if (null != m_allPets)
            m_allPets.Clear();
    }

    public PetBase GetPetById(int petid)
    {
        // Linear scan returning the first pet with a matching id, or null; nearly every per-pet
        // method depends on this lookup.
        for (int i = 0; i < m_allPets.Count; ++i)
        {
            if (petid == m_allPets[i].GetPetId())
                return m_allPets[i];
        }
        return null;
    }

    public string GetPetPrefabNameById(int petid)
    {
        // Prefab and bundle names both follow this pattern, so pet 5 maps to "Pet_5".
        string petName = "Pet_" + petid;
        return petName;
    }

    /// <summary>
    /// The bundle must already be loaded (see LoadPet), because GetObject is read synchronously and
    /// its result is instantiated at once.
    /// </summary>
    public void CreateNewPet(int petid, int state, float collideRadius)
    {
        string petName = GetPetPrefabNameById(petid);
        Object loader = BundleManager.Instance.GetObject(petName, petName, true);
        GameObject go = GameObject.Instantiate(loader) as GameObject;
        go.transform.parent = allPetsParent.transform;
        PetBase resetPet = go.GetComponent<PetBase>();
        // InitPet and GenAnimationName run before the move and anim components are added.
        resetPet.InitPet(petid);

        resetPet.GenAnimationName();

        resetPet.m_petMove = go.AddComponent<PetMoveComponent>();
        resetPet.m_petAnim = go.AddComponent<PetAnimComponent>();
        // The spawn point is picked before the new pet is added to m_allPets, so it is tested only
        // against pets that already exist.
        Vector3 initPos = GetNoColPosInHome(petid, collideRadius);
        m_allPets.Add(resetPet);
        go.transform.position = initPos;
        // The visible state is applied last, once the pet is positioned and listed.
        resetPet.ShowByState(state);
    }

    // Generate a position randomly inside the rect.
    public Vector3 GetRandomPosInHome()
    {
        // Random.Range with floats includes both bounds, so x and z each fall anywhere in the home
        // rectangle; y stays at the home height.
        float radomValueX = UnityEngine.Random.Range(-homeWidth, homeWidth);
        float radomValueZ = UnityEngine.Random.Range(-homeHeight, homeHeight);
        return m_petHomePos + new Vector3(radomValueX, 0, radomValueZ);
    }

    // Get a position inside the rect which has no cross point with other objects.
    public Vector3 GetNoColPosInHome(int petid, float collideRadius)
    {
        // Draws random points until one passes all three distance checks, and the loop only ends
        // on such a point. Two circles collide when the distance between centres is below the sum
        // of the radii: with radii 0.03 and 0.02, a centre 0.04 away collides.
        Vector3 tempPos = Vector3.zero;
        bool isCol = false;
        do
        {
            isCol = false;
            tempPos = GetRandomPosInHome();
            for (int i = 0; i < m_allPets.Count; ++i)
            {
                // The pet's own entry is skipped, so moving an existing pet ignores where it
                // currently stands.
                if (petid != m_allPets[i].GetPetId())
                {
                    PetBase petMove = m_allPets[i];
                    float dis = (petMove.transform.position - tempPos).magnitude;
                    if (dis < collideRadius + petMove.m_radius)
                    {
                        isCol = true;
                        break;
                    }
                }
            }
            // Building and animation-area positions are relative to the home and are shifted to
            // world space before the distance test.
            foreach (var attr in m_petHabitatBuildingAttr.Values)
            {
                Vector3 buildingPos = attr.pos + m_petHomePos;
                float dis = (tempPos - buildingPos).magnitude;
                if (dis < collideRadius + attr.m_radius)
                {
                    isCol = true;
                    break;
                }
            }
            foreach (var attr in m_petHabitatBigAnimAttr.Values)
            {
                Vector3 animePos = attr.pos + m_petHomePos;
				
                float dis = (tempPos - animePos).magnitude;
				
                if (dis < collideRadius + attr.m_radius)
                {
                    isCol = true;
                    break;
                }
            }
        } while (isCol);
        return tempPos;
    }


    public void SetPetMoveRandom(int petid, int targetCount)
    {
        PetBase petMove = GetPetById(petid);
        if (petMove != null && petMove.m_petMove != null)
        {
            // Picks targetCount random targets and starts walking toward the first one, index 0.
            petMove.m_petMove.SetRandomTarget(targetCount);
            petMove.m_petMove.GoTarget(0);
        }
        else
        {
            Debug.LogError("pet or pet.m_petMove is null");
        }
    }

    public void SetPetFlyRandom(int petid)
    {
        PetBase petMove = GetPetById(petid);
        if (petMove != null && petMove.m_petMove != null)
        {
            petMove.m_petMove.SetPetRandomFly();
        }
        else
        {
            Debug.LogError("pet or pet.m_petMove is null");
        }
    }

    public void SetPetHomePos(Vector3 pos)
    {
        m_petHomePos = pos;
        // Half-width = CityTileSide * 12 / 2, so a tile side of 0.05 gives a half-width of 0.3 and
        // a 0.6-wide home; width and height are always equal here.
        homeWidth = CityTileConfig.CityTileSide * PetManager.m_VOSoundIntervalTime / 2;
        homeHeight = CityTileConfig.CityTileSide * PetManager.m_VOSoundIntervalTime / 2;
        m_petHomeRect[0] = pos + new Vector3(-homeWidth, 0, -homeHeight);
        m_petHomeRect[1] = pos + new Vector3(homeWidth, 0, -homeHeight);
        m_petHomeRect[2] = pos + new Vector3(homeWidth, 0, homeHeight);
        m_petHomeRect[3] = pos + new Vector3(-homeWidth, 0, homeHeight);
        // Feeds the corners to the polygon used by CheckInView; until this call its edges stay
        // null and CheckInView returns early.
        m_petHomePolygon.SetVerts(m_petHomeRect, true);
        // The obstacle tables are rebuilt relative to the new home, which also clears every
        // reserved special-animation area.
        InitPetHabitParam();

        // Forces sounds on or off to match whether the new home is visible, even when the
        // visibility flag has not changed.
        CheckInView(true);
    }

    public Vector3 getOffSetByPetState(int id)
    {
        PetBase petMove = GetPetById(id);
        Vector3 offsetpos;
        // Eggs get a lower vertical offset than hatched pets (0.055 against 0.085); the pet must
        // exist, since there is no null check.
        if (petMove.IsEgg())
            offsetpos = new Vector3(0.0f, 0.055f, 0.0f);
        else
            offsetpos = new Vector3(0.0f, 0.085f, 0.0f);

        return offsetpos;
    }
    //--------------------------------------------------------------------------------

    public bool CheckClickPet()
    {
        // Casts a ray from the release point into the CityBigObject layer, within 1000 units, and
        // acts only on colliders tagged "Pet"; building colliders share this layer and are told
        // apart by name in CheckClickPetHomeBuilding.
        if (Camera.main != null)
        {
            Vector2 screenSpacePos = Vector2.zero;
            Vector2 unityGUIPos = InputMgr.getInstance().GetReleasePos();
            //unityGUIPos的单位是ScreenCoordinate的大小
            Ray rayInfo = Camera.main.ScreenPointToRay(unityGUIPos);
            RaycastHit hitInfo;
            int curLayerMask = LayerMask.NameToLayer("CityBigObject");
            int layerMask = 1 << curLayerMask;
            bool isCollider = Physics.Raycast(rayInfo, out hitInfo, 1000f, layerMask);
            if (isCollider && hitInfo.collider.CompareTag("Pet"))
            {
                GameObject go = hitInfo.collider.gameObject;
                PetBase pb = go.GetComponent<PetBase>();
                if (pb != null)
                {
                    // With nothing selected, a click on the player's own pet opens its egg quest
                    // if it has one; otherwise it selects the pet, but only while it is not out
                    // and not flying. On another player's city, a click on a hatched pet is
                    // reported to Lua with that player's id.
                    if (m_selectId == 0)
                    {
                        if (m_playerID == RoleMgr.CurrentRole.playerID)
                        {
                            if (pb.HasUnlockQuest())
                            {
                                OnEggQuestSelected(pb.GetPetId());
                            }
                            else if (!pb.m_isPetOut && !pb.IsFlying())
                            {
                                OnPetSelected(pb.GetPetId());
                            }
                        }
                        else if (!pb.IsEgg())
                        {
                            LuaClickOtherPet luaOnOtherPetSelected = LuaMessageWrapper.Instance.GetLuaFunction<LuaClickOtherPet>(LuaMessageID.ClickOtherPet);
                            if (luaOnOtherPetSelected != null) { luaOnOtherPetSelected(double.Parse(m_playerID.ToString()), pb.GetPetId()); }
                        }

                    }
                    else
                    {
                        // With a pet already selected, a click on a different pet, or on any pet
                        // in another player's city, clears the selection; a click on the selected
                        // pet passes the click on to that pet.
                        if (pb.GetPetId() != m_selectId || m_playerID != RoleMgr.CurrentRole.playerID)
                        {
                            //点击不是自己当前选中的宠物
                            OnPetUnSelected();
                        }
                        else
                        {
                            //点击自己当前选中的宠物
                            pb.OnPetBeClicked();
                        }
                    }
                }
                // A hit on a Pet-tagged collider counts as handled even when no PetBase is found,
                // and the selection is then left as it is.
                return true;
            }
        }
        // A miss, including when there is no main camera, clears any selection and returns false.
        OnPetUnSelected();
        return false;
    }

    public void SetCityPetSoundEnable(bool enable)
    {
        foreach (PetBase pet in m_allPets)
        {
            // Disabling first stops whatever is playing, then switches sound off; enabling only
            // switches it back on.
            if (!enable)
            {
                pet.petSound.StopAllSound();
            }
            pet.petSound.SwitchSound(enable);
        }
    }
    //id: 玩家选中的宠物的ID
    public void OnPetSelected(int id)
    {
        // Sends an analytics record whose fields are joined with the '\x01' separator, then
        // notifies Lua before the C# state changes.
        LuaMessageMgr.SendMessage("CS_BILOG_BUTTON", "City.Pet" + '\x01' + "OpenCityBuild" + '\x01' + "PET" + '\x01' + id);
        LuaOnPetSelected luaOnPetSelected = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnPetSelected>(LuaMessageID.OnPetSelected);
        if (luaOnPetSelected != null) { luaOnPetSelected(id); }

        PetBase pet = GetPetById(id);
        m_selectId = id;
        // Assumes the id is in m_allPets; the selected pet is scaled, flagged, and keeps its sound
        // while every other pet is stopped and muted.
        pet.StartScaleEffect();
        pet.m_isSelect = true;
        PetSound selectedSound = pet.petSound;

        foreach (PetBase otherPet in m_allPets)
        {
            if (otherPet.GetPetId() != id)
            {
                otherPet.petSound.StopAllSound();
                otherPet.petSound.SwitchSound(false);
            }
        }
        // The click sound is played through the PetSound on the pet's model object, which may
        // differ from pet.petSound.
        PetSound selfsound = pet.petFbx.GetComponent<PetSound>();
        if (selfsound != null)
        {
            selfsound.PlaySound("sfx_ui_pet_click_popup");
        }
    }

    public void OnEggQuestSelected(int id)
    {
        LuaOnEggQuestSelected luaOnEggQuestSelected = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnEggQuestSelected>(LuaMessageID.OnEggQuestSelected);
        if (luaOnEggQuestSelected != null) { luaOnEggQuestSelected(id); }
    }

    public void CheckInView(bool forceCheck = false)
    {
        // Edges stay null until SetPetHomePos has set the polygon, so visibility is not tested
        // before a home exists.
        if (m_petHomePolygon.edges == null)
            return;

        // Without forceCheck, the test runs only on frames where the main camera transform has its
        // hasChanged flag set.
        if (forceCheck || CameraUtils.Instance.CameraCtr.m_mainCameraTrans.hasChanged)
        {
            CPolygon viewPolygon = CameraUtils.Instance.viewPolygon;
            bool inView = GameUtils.Intersect(m_petHomePolygon, viewPolygon);
           
            // Sounds are toggled only when visibility changes, or when forced; leaving view also
            // stops clips that are playing.
            if (forceCheck || isInview != inView)
            {
                int count = m_allPets.Count;
                for (int i = 0; i < count; ++i)
                {
                    PetBase pet = m_allPets[i];
                    if (!inView)
                    {
                        pet.petSound.StopAllSound();
                    }
                    
                    pet.petSound.SwitchSound(inView);
                }

                isInview = inView;
            }
        }
    }

    public void Update()
    {
        // Expected to be called each frame by an owner; the singleton does not drive itself.
        CheckInView();
    }

    public void OnPetUnSelected(bool needZoomOut = true)
    {

        if (m_selectId != 0)
        {
            PetBase pet = GetPetById(m_selectId);
            if (pet != null)
            {
                pet.m_isSelect = false;
                PetSound selectedSound = pet.petSound;
                // Restores sound on every pet except the one being unselected, reversing the
                // muting done in OnPetSelected.
                foreach (PetBase otherPet in m_allPets)
                {
                    if (otherPet.GetPetId() != m_selectId)
                    {
                        otherPet.petSound.SwitchSound(true);
                    }
                }
            }
            LuaOnPetUnSelected luaOnPetUnSelected = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnPetUnSelected>(LuaMessageID.OnPetUnSelected);
            if (luaOnPetUnSelected != null) { luaOnPetUnSelected(m_selectId); }
            // The id is cleared only after Lua has received it.
            m_selectId = 0;

            //取消选中宠物面板移动相机
            if (needZoomOut)
            {
                // If the camera is closer than distance 18.671 it is stopped and zoomed back out
                // to that distance; a camera already farther away is left alone.
                if (CameraUtils.Instance.CameraCtr.curCameraDis < 18.671f)
                {
                    CameraUtils.Instance.StopCamera();
                    CameraUtils.Instance.ZoomToDis(18.671f);
                }
            }
        }
    }
    //通过根城UI点击宠物
    public void SetHandleSelect(int petid)
    {
        PetBase pet = GetPetById(petid);
        if (pet != null)
        {
            Vector3 tempPos = pet.cachedTrans.position;
            // Only x and z are passed, because the camera focuses on a ground-plane point, here at
            // distance 18.5.
            Vector2 pos = new Vector2(tempPos.x, pet.cachedTrans.position.z);
            CameraUtils.Instance.FocusCityPet(pos, 18.5f, false);
        }
    }

	public void SetPetBirth(int petid, int state)
	{
		PetBase petMove = GetPetById(petid);
		if (petMove != null)
		{
            // The state is applied first, then the pet is moved to a fresh non-colliding spot
            // using its own radius.
            petMove.ShowByState(state);
            petMove.transform.position = GetNoColPosInHome(petMove.GetPetId(), petMove.m_radius);
		}
    }

    public void RemoveAllPets()
    {
        if (null == m_allPets)
            return;
        
        for (int i = 0; i < m_allPets.Count; i++)
        {
            // Null entries are skipped; the list is cleared even when it held some.
            if (null != m_allPets[i]){
                GameObject.Destroy(m_allPets[i].gameObject);
            }
        }
        m_allPets.Clear();
    }

    //挂接
    public void OnEnterCitySetPetHomePos(long playerID, int pos, int islandType, int slotId)
    {
        m_playerID = playerID;

        // The home height is fixed at 0.19; only x and z come from the map coordinate plus the
        // terrain's pet offset for this island type and slot.
        float posy = 0.19f;
        Vector2 petOffPos = TerrainManager.getInstance().GetPetOffPos(islandType, slotId);
        Vector2 newpos = WorldMapConfig.CoordinateToPos(pos) + petOffPos;
        Vector3 homePos = new Vector3(newpos.x, posy, newpos.y);
        SetPetHomePos(homePos);
    }
	
	public void OnFocusMapCityPet()
	{
		if(m_allPetsParent != null)
		{
			// Both focus handlers only toggle the existing root; neither creates it.
			m_allPetsParent.SetActive(true);
		}
		
	}
	
	public void OnLostFocusMapCityPet()
	{
		if(m_allPetsParent != null)
		{
			m_allPetsParent.SetActive(false);
		}
	}

    public void IsParrotFlying()
    {
        // Only the pet with id 1000003 is checked, and it is placed again in the home if it is
        // flying.
        int petid = 1000003;
        PetBase petMove = GetPetById(petid);
        if (petMove && petMove.IsFlying()) ResetPetPos(petid);
    }

	#region 宠物气泡
	public void HandlePetTip(params object[] arg)
    {
        // arg[0] is one '\x01'-separated string: petid, unitCount, type, key, the line-break flag,
        // and an optional orderid read only when there are more than five fields. For example
        // "7\x011\x01a\x01b\x010" shows a tip on pet 7 with single-unit mode on and orderid 0.
        string[] args = arg[0].ToString().Split('\x01');
        int index = 0;
        int petid = int.Parse(args[index]);
        int unitCount = int.Parse(args[++index]);
        string type = args[++index].ToString();
        string key = args[++index].ToString();
        //需要换行显示气泡
        string isNeedChangeLine = args[++index].ToString();
        double orderid = 0;
        if (args.Length > 5)
        {
            orderid = double.Parse(args[++index]);
        }

        PetBase petMove = GetPetById(petid);
        if (petMove != null)
        {
            GameObject unit = petMove.gameObject;
            TipPos tip = unit.GetComponent<TipPos>();
            // Reuses the pet's TipPos if there is one and adds it otherwise, so each pet carries
            // at most one tip component.
            if (!tip)
            {
                tip = unit.AddComponent<TipPos>();
            }
            tip.Init(unitCount == 1, type, key, isNeedChangeLine, petid, orderid);
        }
    }
    #endregion

    public void PlayAnimation(int petid, string animName)
    {
        PetBase petMove = GetPetById(petid);
        if (petMove != null)
        {
            // The end-wait coroutine is started even when the clip is missing, with a one-item
            // array holding null; playback is skipped in that case.
            AnimationClip clip = petMove.m_petAnim.self_animation.GetClip(animName);
            AnimationClip[] clips = new AnimationClip[] { clip };
            CoroutineMgr.GetInstance().WaitForPlayPetAnimEnd(clips, petid, animName);

            if (clip != null)
                petMove.m_petAnim.TogglePlayOrCrossFade(animName);
        }
    }

    public void PlayAnimationQueued(int petid, string[] animNames, string groupName)
    {
        PetBase petMove = GetPetById(petid);
        if (petMove != null)
        {
            // The clips array keeps one slot per requested name, including nulls for missing
            // clips, and is handed to the end-wait coroutine under groupName.
            AnimationClip[] clips = new AnimationClip[animNames.Length];
            for (int i = 0; i < animNames.Length; ++i)
            {
                AnimationClip clip = petMove.m_petAnim.GetClip(animNames[i]);
                clips[i] = clip;
                if (clip != null)
                {
                    // The first clip found starts at once with a 0.01 cross-fade; later ones go on
                    // Unity's Animation queue to play one after another. If the clip at index 0 is
                    // missing, the first found clip is queued instead of started.
                    if (i == 0)
					{
						petMove.m_petAnim.TogglePlayOrCrossFade(animNames[i], true, 0.01f, QueueMode.PlayNow);
					}
                    else
                    {
                        petMove.m_petAnim.self_animation.PlayQueued(animNames[i]);
                    }
                }
            }
            CoroutineMgr.GetInstance().WaitForPlayPetAnimEnd(clips, petid, groupName);
        }
    }

    // Pet Building
    #region PetBuilding
    public void OnSelectedPetBuildPop(long dbID)
    {
        // The bool result is discarded here.
        OnSelectedPetBuild(dbID);
    }

    public bool OnSelectedPetBuild(long dbID)
    {
        LuaMessageMgr.SendMessage("CS_BILOG_BUTTON", "City.PetBuilding" + '\x01' + "SelectPetBuilding" + '\x01' + "PET" + '\x01' + dbID);
        GameObject self = GetMyPetBuildObj(dbID);

        string func = string.Empty;
        // Maps each building id to the Lua handler name; PetLocked and unknown ids leave the name
        // empty.
        if (dbID == (long)PetBuildID.PetMailBox)
        {
            func = "OnSelectPetMailbox";
        }
        else if (dbID == (long)PetBuildID.PetHall)
        {
            func = "OnSelectPetHall";
        }
        else if (dbID == (long)PetBuildID.PetEggNest)
        {
            func = "OnSelectPetEggNest";
        }

        TipPos tipPos = self.GetComponent<TipPos>();
        // The Lua handler receives "POP" when the building shows an enabled tip that passes
        // notEFX, and an empty argument otherwise; both paths return true.
        if (null != tipPos && tipPos.enabled && tipPos.notEFX())
        {
            LuaMessageMgr.SendMessage(func, "POP");
            return true;
        }
        else
        {
            LuaMessageMgr.SendMessage(func, string.Empty);
            return true;
        }

    }

    public bool OnSelectedPetHabitatCol()
    {
        // Reads the lock collider object, then always sends the same Lua message and returns true.
        GameObject self = GetMyPetHabitatLockColObj().gameObject;
        string func = "OnSelectPetHabitatLockCol";

        LuaMessageMgr.SendMessage(func, string.Empty);
        return true;
    }

    #region mouse select
    public bool CheckClickPetHomeBuilding()
    {
        if (Camera.main != null)
        {
            Vector2 screenSpacePos = Vector2.zero;
            Vector2 unityGUIPos = InputMgr.getInstance().GetReleasePos();
            //unityGUIPos的单位是ScreenCoordinate的大小
            Ray rayInfo = Camera.main.ScreenPointToRay(unityGUIPos);
            RaycastHit hitInfo;
            //因为宠物和点击宠物蛋窝/大厅都在CityBigObject层，所以需要区分宠物的碰撞盒tag和宠物蛋窝/大厅的碰撞盒name
            int curLayerMask = LayerMask.NameToLayer("CityBigObject");
            int layerMask = 1 << curLayerMask;
            bool isCollider = Physics.Raycast(rayInfo, out hitInfo, 1000f, layerMask);
            // Buildings are recognised by the exact names of their collider objects; any other hit
            // on the layer, or no hit, returns false.
            if (isCollider && hitInfo.collider.gameObject.name=="PetHallCol")
            {
                return OnSelectedPetBuild((long)PetBuildID.PetHall);
            }
            else if (isCollider && hitInfo.collider.gameObject.name == "PetMailboxCol")
            {
                return OnSelectedPetBuild((long)PetBuildID.PetMailBox);
            }
            else if (isCollider && hitInfo.collider.gameObject.name == "egg_nestCol")
            {
                return OnSelectedPetBuild((long)PetBuildID.PetEggNest);
            }
            else if (isCollider && hitInfo.collider.gameObject.name == "PetHabitatLockCol")
            {
                return OnSelectedPetHabitatCol();
            }
        }
        return false;
    }

    public Transform GetMyPetHallTrans()
    {
        // Each building lookup walks from the player's own city to its habitat object and then to
        // the named child and collider; a missing city or habitat yields null.
        GameObject self = WorldMapMgr.getInstance().utilsMyCity.myCity;

        if (self != null)
        {
            GameObject petHabitat = self.GetComponent<ForDemoFakeHeadQuaters>().petHabitat;
			
            if (petHabitat != null)
            {
                // FindChild returns null when no child has that name, and the second FindChild is
                // called on that result.
                return petHabitat.transform.FindChild("PetHall").FindChild("PetHallCol");
            }
        }
        return null;
    }
	
	public Transform GetMyPetMailboxObj()
	{
		GameObject self = WorldMapMgr.getInstance().utilsMyCity.myCity;
		if(self != null)
		{
			GameObject petHabitat = self.GetComponent<ForDemoFakeHeadQuaters>().petHabitat;
			
			if(petHabitat != null)
			{
				return petHabitat.transform.FindChild("PetMailbox").FindChild("PetMailboxCol");
			}
		}
		return null;
	}
	
	public Transform GetMyPetEggNestObj()
	{
		GameObject self = WorldMapMgr.getInstance().utilsMyCity.myCity;
		if(self != null)
		{
			GameObject petHabitat = self.GetComponent<ForDemoFakeHeadQuaters>().petHabitat;
			
			if(petHabitat != null)
			{
				return petHabitat.transform.FindChild("egg_nest").FindChild("egg_nestCol");
			}
		}
		return null;
	}
	
	public Transform GetMyPetHabitatLockColObj()
	{
		GameObject self = WorldMapMgr.getInstance().utilsMyCity.myCity;
		if(self != null)
		{
			GameObject petHabitatLockCol = self.GetComponent<ForDemoFakeHeadQuaters>().petHabitatLockCol;
			
			if(petHabitatLockCol != null)
			{
				return petHabitatLockCol.transform;
			}
		}
		return null;
	}
    #endregion

    public GameObject GetMyPetBuildObj(long dbID)
    {
        // Turns a PetBuildID into its collider GameObject, or null for unknown ids or when the
        // lookup finds nothing.
        GameObject obj = null;

        Transform tmp_transform = null;
        if (dbID == (long)PetBuildID.PetMailBox)
        {
            tmp_transform = GetMyPetMailboxObj();
        }
        else if (dbID == (long)PetBuildID.PetHall)
        {
            tmp_transform = GetMyPetHallTrans();
        }
        else if (dbID == (long)PetBuildID.PetEggNest)
        {
            tmp_transform = GetMyPetEggNestObj();
        }
        else if (dbID == (long)PetBuildID.PetLocked)
        {
            tmp_transform = GetMyPetHabitatLockColObj();
        }

        if (tmp_transform != null)
            obj = tmp_transform.gameObject;

        return obj;
    }
    #endregion PetBuilding

    #region 宠物加载 加载过的就不在加载
    /// <summary>
    /// Load cache states: notLoad after unloading, loading while a bundle request is pending,
    /// loaded once OnPetLoadEnd has run.
    /// </summary>
    enum EPetLoadState
    {
        notLoad,
        loading,
        loaded
    }
    public void LoadPet(int petid)
    {
        // A loaded pet is reported to Lua at once; a pet in notLoad, or with no entry yet, starts
        // a bundle load; a pet already loading gets nothing, and its report comes from
        // OnPetLoadEnd.
        if (m_isPetLoad.ContainsKey(petid))
        {
            if (m_isPetLoad[petid] == EPetLoadState.loaded)
            {
                LuaMessageMgr.SendMessage("OnPetLoadEnd", petid.ToString());
            }
            else if (m_isPetLoad[petid] == EPetLoadState.notLoad)
            {
                BundleManager.Instance.LoadPet(petid);
                m_isPetLoad[petid] = EPetLoadState.loading;
            }
        }
        else
        {
            BundleManager.Instance.LoadPet(petid);
            m_isPetLoad[petid] = EPetLoadState.loading;
        }
    }
    public void OnPetLoadEnd(int petid)
    {
        string petName = GetPetPrefabNameById(petid);
        // The fetched object is not used further; the call only touches the cached bundle before
        // the state becomes loaded.
        Object loader = BundleManager.Instance.GetObject(petName, petName, true);
        m_isPetLoad[petid] = EPetLoadState.loaded;
        LuaMessageMgr.SendMessage("OnPetLoadEnd", petid.ToString());
    }

    public void LoadPetSound(int petid)
    {
        string petName = GetPetPrefabNameById(petid);
        BundleManager.Instance.CacheSoundInfo(petName);
    }

    public void UnloadPets(int[] toUnload)
    {
        for (int i = 0, count = toUnload.Length; i < count; ++i)
        {
            int petID = toUnload[i];
            Debug.LogError("UnloadPets:" + petID);
            // Only pets whose state is loading or loaded are unloaded: their cached sounds are
            // dropped, the bundle is disposed in depth, and the state returns to notLoad so a
            // later LoadPet loads it again.
            if (m_isPetLoad.ContainsKey(petID) && m_isPetLoad[petID] != EPetLoadState.notLoad)
            {
                UnloadPetSound(petID);
                string petName = GetPetPrefabNameById(petID);
                BundleManager.Instance.DisposeBundleDeeply(petName);
                m_isPetLoad[petID] = EPetLoadState.notLoad;
            }
        }
    }

    public void UnloadPetSound(int petid)
    {
        string petName = GetPetPrefabNameById(petid);
        Dictionary<string, UnityEngine.Object> objDict = BundleManager.Instance.GetObjects(petName);
        foreach (KeyValuePair<string, UnityEngine.Object> i in objDict)
        {
            // Only AudioClip entries from the pet's bundle are taken out of the sound cache, by
            // the same key they have in the bundle.
            if (i.Value.GetType() == typeof(AudioClip))
            {
                SoundManager.getInstance().m_cacheSound.Remove(i.Key);
            }
            Debug.LogError("TODO free sound correctly.");
        }
    }

    public bool IsPetLoadEnd(int petid)
    {
        // False for ids never requested and for those still loading or already unloaded.
        return (m_isPetLoad.ContainsKey(petid) && m_isPetLoad[petid] == EPetLoadState.loaded);
    }
    #endregion
    

    #region 宠物移动相关
    public void SelectPetBuilding(int buildingID, bool bNeedMoveCamera = true)
    {
        GameObject self = GetMyPetBuildObj(buildingID);

        if (null != self)
        {
            // With a camera move, the selection is handed to MainCameraController as a delayed
            // flag and id, and the camera glides to the building's x/z over 0.2; without one, the
            // Lua handler is picked from the collider name.
            if (bNeedMoveCamera)
            {
                MainCameraController.Instance.m_delaySelectPetBuilding = true;
                MainCameraController.Instance.m_delaySelectPetBuildingID = buildingID;

                Vector2 screenPos = new Vector2(self.transform.position.x, self.transform.position.z);
                CameraUtils.Instance.StopCamera();
                CameraUtils.Instance.MoveToPositionCity(screenPos, false, 0.2f);
            }
            else
            {
                // The lock collider is matched here as "PetHabitatLockCol", the same name clicks
                // match. String comparison is case sensitive.
                if (self.name == "PetHallCol")
                {
                    LuaMessageMgr.SendMessage("OnSelectPetHall", string.Empty);
                }
                else if (self.name == "PetMailboxCol")
                {
                    LuaMessageMgr.SendMessage("OnSelectPetMailbox", string.Empty);
                }
                else if (self.name == "egg_nestCol")
                {
                    LuaMessageMgr.SendMessage("OnSelectPetEggNest", string.Empty);
                }
                else if (self.name == "PetHabitatLockCol")
                {
                    LuaMessageMgr.SendMessage("OnSelectPetHabitatLockCol", string.Empty);
                }
            }
        }
    }

    public void FocusPetBuilding(int buildingID, bool bNeedMoveCamera = true)
    {
        GameObject self = GetMyPetBuildObj(buildingID);

        if (null != self)
        {
            if (bNeedMoveCamera)
            {
                // The camera targets the centre of the building's BoxCollider bounds;
                // SetBuildingViewPos runs as the callback and receives the building id when the
                // move ends.
                Vector3 screenPos = self.GetComponent<BoxCollider>().bounds.center;
                Vector2 pos = new Vector2(screenPos.x, screenPos.z);

                CameraUtils.Instance.MoveToPositionCity(pos, false, 0.2f, SetBuildingViewPos);
                CameraUtils.Instance.CameraCtr.selectBuildingDbid = buildingID;
            }
        }
    }
	
    public void SetBuildingViewPos(long buildingID)
    {
        GameObject self = GetMyPetBuildObj(buildingID);
        if (null != self)
        {
            Vector3 screenPos = self.GetComponent<BoxCollider>().bounds.center;

            Vector3 pos1 = CityBuildingMgr.getInstance().GetScreenPosition(screenPos);
            // The screen point is raised 30 units before conversion, so the reported position sits
            // above the building.
            pos1.y = pos1.y + 30;

            Vector3 pos2 = GameUtils.ScreenTo2DFlashViewportPoint(pos1);
            var tmp_pos_x = pos2.x;
            var tmp_pos_y = pos2.y;
            // Invariant culture keeps '.' as the decimal mark whatever the device locale, so the
            // two '\x01'-joined numbers parse the same on the Lua side.
            LuaMessageMgr.SendMessage("SetBuildingViewPos", tmp_pos_x.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + tmp_pos_y.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public void MoveToPetHabitatCenter(bool bNeedMoveCamera = true)
    {
        GameObject self = WorldMapMgr.getInstance().utilsMyCity.myCity;

        if (self)
        {
            GameObject petHabitat = self.GetComponent<ForDemoFakeHeadQuaters>().petHabitat;

            if (petHabitat)
            {
                // When bNeedMoveCamera is false this does nothing.
                if (bNeedMoveCamera)
                {
                    Vector2 pos = new Vector2(petHabitat.transform.position.x, petHabitat.transform.position.z);
                    CameraUtils.Instance.StopCamera();
                    CameraUtils.Instance.MoveToPositionCity(pos, false, 0.2f);
                }
            }
        }
    }
    #endregion


    #region 宠物封印区域
    // init the sealed area.
    public void InitPetHabitParam()
    {
        m_petHabitatPos = new Dictionary<string, Vector3>();

        // Named spots are stored as world positions, unlike the building table, so they go stale
        // if the home moves without this method running again.
        Vector3 temp = new Vector3(0.081f, 0, -0.04f) + m_petHomePos;
        Vector3 disappear = new Vector3(0.159f, 0, -0.116f) + m_petHomePos;
        Vector3 habitat_Appear = new Vector3(-0.16f, 0, -0.024f) + m_petHomePos;
        // The two-argument Vector3 constructor sets y to -0.007 and z to 0 here.
        Vector3 habitat_Disappear = new Vector3(-0.249f, -0.007f) + m_petHomePos;
        Vector3 eggPetOut = new Vector3(0.046002f, 0, -0.132995f) + m_petHomePos;

        m_petHabitatPos.Add("homeAppear", temp);
        m_petHabitatPos.Add("homeDisappear", disappear);
        m_petHabitatPos.Add("habitatAppear", habitat_Appear);
        m_petHabitatPos.Add("habitatDisappear", habitat_Disappear);
        m_petHabitatPos.Add("egg", eggPetOut);

        // init the fake houses
        m_petHabitatBuildingAttr = new Dictionary<string, petHabitatBuildingAttr>();

        // Each building has a name, a position relative to the home, and a collision radius used
        // by GetNoColPosInHome and IsPosCanPlaySpecialAnim.
        petHabitatBuildingAttr egg_nest = new petHabitatBuildingAttr("egg_nest", new Vector3(0.065902f, 0, -0.175645f), 0.03250f);
        petHabitatBuildingAttr petHall = new petHabitatBuildingAttr("petHall", new Vector3(0.144551f, 0, -0.137179f), 0.07620f);
        petHabitatBuildingAttr petHall01 = new petHabitatBuildingAttr("petHall01", new Vector3(0.1709f, 0, -0.0346f), 0.02500f);
        petHabitatBuildingAttr petMailBox = new petHabitatBuildingAttr("petMailBox", new Vector3(-0.1645f, 0, -0.1814f), 0.02000f);
        petHabitatBuildingAttr petHome08 = new petHabitatBuildingAttr("petHome08", new Vector3(0.178191f, 0, 0.026022f), 0.04510f);
        m_petHabitatBuildingAttr.Add("egg_nest", egg_nest);
        m_petHabitatBuildingAttr.Add("petHall", petHall);
        m_petHabitatBuildingAttr.Add("petHall01", petHall01);
        m_petHabitatBuildingAttr.Add("petMailBox", petMailBox);
        m_petHabitatBuildingAttr.Add("petHome08", petHome08);


        // Starts with no reserved areas each time the home is set.
        m_petHabitatBigAnimAttr = new Dictionary<int, petHabitatBigAnimAttr>();
    }

    // Get the local returnpoint
    public Vector3 GetPosByName(string name)
    {
        // An unknown name logs an error and yields Vector3.zero rather than throwing.
        if (m_petHabitatPos.ContainsKey(name))
        {
            return m_petHabitatPos[name];
        }
        Debug.LogError("can't find " + name);
        return Vector3.zero;
    }

    public void InitPetCharacterAnims(int petid, string[] anims, int clickTime, int clickPlay, int standby_min, int standby_max)
    {
        m_petStandby_min = standby_min;
        m_petStandby_max = standby_max;
        if (!m_petPetCharacterAnims.ContainsKey(petid))
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            for (int i = 0; i < anims.Length; i++)
            {
                // Names split on '_': one part uses the whole name as key and replaces any earlier
                // list; two parts group under the prefix; three or more parts are dropped. For
                // example "idle_01", "idle_02", "walk" give idle → [idle_01, idle_02] and walk →
                // [walk].
                string[] tempStr = anims[i].Split('_');
                if (tempStr.Length == 1)
                {
                    string key = tempStr[0];
                    string value = anims[i];
                    dict[key] = new List<string> { value };
                }
                else if (tempStr.Length == 2)
                {
                    string key = tempStr[0];
                    string value = anims[i];
                    if (!dict.ContainsKey(key)) dict[key] = new List<string>();
                    dict[key].Add(value);
                }
            }
            m_petPetCharacterAnims.Add(petid, dict);
        }

        // The click config, like the anims, is kept from the first call for a pet; later calls for
        // the same id only update the shared standby range.
        if (!m_petClickConfig.ContainsKey(petid))
        {
            int[] clickConfig = new int[] { clickTime, clickPlay };
            m_petClickConfig.Add(petid, clickConfig);
        }
    }
    public void PlayPetVOSound(int petid, string arg, bool isForce)
    {
        PetBase pet = GetPetById(petid);
        if (pet != null)
        {
            PetSound sound = pet.petFbx.GetComponent<PetSound>();
            if (sound != null)
            {
                // A forced line first stops every pet's sounds, including this pet's, so it does
                // not overlap other voice lines.
                if (isForce)
                {
                    for (int i = 0; i < m_allPets.Count; i++)
                    {
                        m_allPets[i].petSound.StopAllSound();
                    }
                }
                sound.PlayVOSound(arg);
            }
        }
    }

    public void PlayPetSound(int petid, string arg, float delay = 0)
    {
        PetBase pet = GetPetById(petid);
        if (pet != null)
        {
            PetSound sound = pet.petFbx.GetComponent<PetSound>();
            if (sound != null)
            {
                // A delay of exactly 0 plays at once; any other value goes through the delayed
                // path.
                if (delay == 0)
                {
                    sound.PlaySound(arg);
                }
                else
                {
                    sound.PlaySoundDelay(arg, delay);
                }
            }
        }
    }


    public void InitQuadrantProb()
    {
        // Keys 1–4 are the quadrants; the defaults are 80, 80 and 80 for quadrants 1–3 and 50 for
        // quadrant 4.
        curPartPetNumAndProb = new Dictionary<int, int>();
        curPartPetNumAndProb.Add(1, 80);
        curPartPetNumAndProb.Add(2, 80);
        curPartPetNumAndProb.Add(3, 80);
        curPartPetNumAndProb.Add(4, 50);
    }

    public void SetQuadrantProb(int quadrant, int probability)
    {
        // The indexer adds the quadrant if it is missing and overwrites it otherwise.
        curPartPetNumAndProb[quadrant] = probability;
    }

    public void StopAllSound()
    {
        for (int i = 0; i < m_allPets.Count; i++)
        {
            PetBase pet = m_allPets[i];
            if (pet != null)
            {
                // Reads the PetSound on the model object and assumes it is there; each SFX and VO
                // source is stopped and its clip cleared, so nothing resumes on a later Play.
                PetSound sound = pet.petFbx.GetComponent<PetSound>();
                for (int j = 0; j < sound.SFXSounds.Length; j++)
                {
                    if (sound.SFXSounds[j] != null)
                    {
                        sound.SFXSounds[j].Stop();
                        sound.SFXSounds[j].clip = null;
                    }
                }
                for (int j = 0; j < sound.VOSounds.Length; j++)
                {
                    if (sound.VOSounds[j] != null)
                    {
                        sound.VOSounds[j].Stop();
                        sound.VOSounds[j].clip = null;
                    }
                }
            }
        }
    }
    #endregion
    #region 封印区域动画判定逻辑
    public bool HasClearAreaToPlay(int petid, float radius)
    {
        PetBase petbase = GetPetById(petid);
        Vector3 selectPos = Vector3.zero;
        bool hasClear = false;
        int step = 0;
        // Tries at most five random targets inside a region shrunk by 3.5 radii; a Vector3.zero
        // target counts as a failed try.
        while (!hasClear && step < 5)
        {
            selectPos = petbase.m_petMove.GetRandomTargetInPartOfHome(homeWidth - 3.5f * radius);
            step++;
            if (selectPos != Vector3.zero)
            {
                hasClear = IsPosCanPlaySpecialAnim(petid, selectPos, radius);
            }
            else
            {
                hasClear = false;
            }
        }
        if (hasClear)
        {
            // add the position into the already have
            Vector3 relativePos = selectPos - m_petHomePos;
            petHabitatBigAnimAttr animAttr = new petHabitatBigAnimAttr(petid, relativePos, radius);
            m_petHabitatBigAnimAttr.Add(petid, animAttr);
            petbase.m_petMove.SetNextPos(selectPos);
        }
        return hasClear;
    }
    public bool IsPetInCenter(Vector3 areaPos, float radius)
    {
        bool isInCenter = true;
        // Shrinks the home by two radii on every side: with a half-width of 1 and a radius of 0.1,
        // x must stay within ±0.8 of the home centre, and the same rule applies to z.
        float height = homeHeight - 2 * radius;
        float width = homeWidth - 2 * radius;
		
        if (areaPos.x > m_petHomePos.x + width || areaPos.x < m_petHomePos.x - width)
        {
            isInCenter = false;
        }
        else if (areaPos.z > m_petHomePos.z + height || areaPos.z < m_petHomePos.z - height)
        {
            isInCenter = false;
        }
		
        return isInCenter;
    }
	
	
	
	

    public bool IsPosCanPlaySpecialAnim(int petid, Vector3 pos, float radius)
    {
        bool hasClear = true;
        // Other pets block the spot only if they are within reach and also hungry or selected; any
        // other pet nearby is ignored.
        for (int i = 0; i < m_allPets.Count; i++)
        {
            if (petid != m_allPets[i].GetPetId())
            {
                PetBase petMove = m_allPets[i];
                float dis = (pos - petMove.transform.position).magnitude;
                if (dis < radius + petMove.m_radius)
                {
					if(petMove.m_isHungry || petMove.m_isSelect)
					{
						hasClear = false;
                        break;
					}
                }
            }
        }
        if (hasClear)
        {
            foreach (var attr in m_petHabitatBuildingAttr.Values)
            {
                Vector3 buildingPos = attr.pos + m_petHomePos;
                float dis = (pos - buildingPos).magnitude;
                // Buildings and reserved areas need twice the radius as clearance, so with a
                // radius of 0.05 and a building radius of 0.03 a centre closer than 0.13 blocks.
                if (dis < radius * 2 + attr.m_radius)
                {
                    hasClear = false;
                    break;
                }
            }
        }
        // check whether in special anim area.
        if (hasClear)
        {
            // Every reserved area is tested, including one that petid itself may hold.
            foreach (var attr in m_petHabitatBigAnimAttr.Values)
            {
                Vector3 animePos = attr.pos + m_petHomePos;
                float dis = (pos - animePos).magnitude;
                if (dis < radius * 2 + attr.m_radius)
                {
                    hasClear = false;
                    break;
                }
            }
        }
        return hasClear;
    }

    public bool IsAreaClear(int petid, float radius)
    {
        // If the pet is not found, the test is made from the world origin.
        Vector3 pos = Vector3.zero;
        PetBase mainPet = GetPetById(petid);
        if (mainPet != null)
        {
            pos = mainPet.transform.position;
        }
        bool isClear = true;
        for (int i = 0; i < m_allPets.Count; i++)
        {
            if (petid != m_allPets[i].GetPetId())
            {
                PetBase petMove = m_allPets[i];
                float dis = (pos - petMove.transform.position).magnitude;
                // Unlike IsPosCanPlaySpecialAnim, any nearby pet makes the area unclear, whatever
                // its state.
                if (dis < radius + petMove.m_radius)
                {
                    isClear = false;
                    break;
                }
            }
        }
        return isClear;
    }

    public void RemoveSpecialArea(int petid, int avoidPetid)
    {
        // The reserved area removed belongs to avoidPetid, while the special-animation flag is
        // cleared on petid.
        if (m_petHabitatBigAnimAttr.ContainsKey(avoidPetid))
        {
            m_petHabitatBigAnimAttr.Remove(avoidPetid);
        }
        PetBase petBase = GetPetById(petid);
        if (petBase != null)
        {
            petBase.m_isPetPlaySpecialAnim = false;
        }
    }
    #endregion
    public void FTE_SetEggState(bool isClose)
    {
        for(int i = 0; i < m_allPets.Count; ++i)
        {
            if (null != m_allPets[i])
            {
                // Hides every pet object when isClose is true and shows them all when it is false.
                m_allPets[i].gameObject.SetActive(!isClose);
            }
        }
    }
	public void SetEggPhase(int petid, int state, int eggPhase)
    {
		PetBase pet = GetPetById(petid);
		if(pet != null)
		{
            pet.SetEggPhase(state, eggPhase);
		}
    }
	
	public void ResetPetPos(int petid)
	{
		PetBase petMove = GetPetById(petid);
        if (petMove)
        {
            // Same placement rule as spawning: the pet ignores its own position and avoids the
            // others, the buildings and the reserved areas.
            petMove.transform.position = GetNoColPosInHome(petMove.GetPetId(), petMove.m_radius);
        }
	}

    public void GetPetViewPos(int petid)
    {
        PetBase petMove = GetPetById(petid);
        if (petMove)
        {
            Vector3 pos1 = CityBuildingMgr.getInstance().GetScreenPosition(petMove.transform.position);
            // Same conversion as SetBuildingViewPos, but from the pet's position and sent to the
            // "SetPetViewPos" handler.
            pos1.y = pos1.y + 30;
            Vector3 pos2 = GameUtils.ScreenTo2DFlashViewportPoint(pos1);
            var tmp_pos_x = pos2.x;
            var tmp_pos_y = pos2.y;
            LuaMessageMgr.SendMessage("SetPetViewPos", tmp_pos_x.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + tmp_pos_y.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

}
