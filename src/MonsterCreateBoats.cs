/*
 * Drives a pooled monster marker on the map. When the marker enters view it spawns mother ships
 * and small-boat groups. It gathers or scatters the groups with a timed Slerp, keeps mother ships
 * placed by the camera zoom value, and runs tutorial steps against an NPC target. OnSpawn and
 * OnDespawn bracket each pool cycle: the first resets the groups, the second returns spawned
 * children to the pool and clears the flags. Update ticks several timers, each idle while its
 * value is negative. Boat positions depend on whether any mother ship exists, so mother ships are
 * placed first.
 */
using UnityEngine;

public class MonsterCreateBoats : MonoBehaviour
{
    /// <summary>
    /// At this camera zoom value mother ships sit at their offset minus m_motherShipLodOff.
    /// lodDelta is the span down to k_MapLod (307.57 − 131.57 = 176), where they reach their full
    /// offset.
    /// </summary>
    private const float k_maxLod = 307.57f;
    private const float k_MapLod = 176f;
    private const float lodDelta = 131.57f;

    public ShipGroupZoom[] m_ships;
    GameObject[] m_motherShips;
    private int[] m_motherShipIDs;

    public GameObject m_MonsterBig;
    public GameObject m_MonsterPlane;

    public GameObject m_NPCBig;
    public GameObject m_NPCBigFire;
    private float m_curflod = -1;
    bool m_isMonsterBigVisible;

    //关卡LOD用Mesh
    public Transform m_LevelMesh;


    public bool m_hasInit = false;  //已经被设置了
    public bool m_hasCreateBoat = false;  //创建了船

    /// <summary>
    /// Base local positions of the boat groups, captured in Awake from the groups' authored
    /// positions; GetBoatShipPos and the gather animation work relative to these.
    /// </summary>
    public Vector3[] m_boatOffSet;
    public Vector3 m_motherShipLodOff;
    public Vector3[] m_motherShipOffSet;
    public Vector3 m_allShipOff;

    /// <summary>
    /// Gather progress runs from 0 (collapsed at the origin) to 1 (spread to final positions), and
    /// −1 means no gather is running. m_dt is added each frame: positive spreads the groups,
    /// negative collapses them.
    /// </summary>
    public float m_t;
    public float m_dt;

    public float m_scaleRelate = 1;

    public bool isInLodView
    {
        get;
        set;
    }

    //是否是精英怪
    public bool m_isElite = false;

    public GameObject m_NPCFireParticle;

    //攻击的延迟
    public float m_delayAtkTime = -1;

    //下一步延迟
    public float m_delayNextStepTime = -1;

	public LodControlBase[] m_childLod;
    public MonsterDisplay monsterDisplay;

    /// <summary>
    /// Seconds until the big monster's next idle attack clip; a negative value disables the
    /// countdown.
    /// </summary>
    public float m_IdleTime = -1;
    public MapBattleBoatUVAnim m_anim;

    public GameObject m_motherShipRoot;


    private void Awake()
    {
        // Reset logic is tied to pool reuse: each spawn and despawn of this object runs OnSpawn
        // and OnDespawn, while Awake runs only once.
        this.GetComponent<PoolObject>().Spawned += OnSpawn;
        this.GetComponent<PoolObject>().Despawned += OnDespawn;
        m_IdleTime = -1;
        m_hasInit = false;
        m_isMonsterBigVisible = false;
        m_hasCreateBoat = false;

 
        // Mother ship slots are sized from the configured offsets, and boat offsets from the
        // number of groups.
        m_boatOffSet = new Vector3[m_ships.Length];
        m_motherShips = new GameObject[m_motherShipOffSet.Length];
        m_motherShipIDs = new int[m_motherShipOffSet.Length];
        m_t = -1;
        m_dt = 0.1f;

        for (int i = 0; i < m_ships.Length; i++)
        {
            m_boatOffSet[i] = m_ships[i].transform.localPosition;
        }

        m_scaleRelate = 1;
        m_delayAtkTime = -1;
        m_delayNextStepTime = -1;
    }

    public void CheckTutorialPos()
    {
        if (!TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }

        // Only the first group's stored offset moves, by −0.3 on x, and only in the offline
        // tutorial; each call shifts the stored base again.
        for (int i = 0; i < m_ships.Length; i++)
        {
            if (i == 0)
            {
                m_boatOffSet[i] = m_boatOffSet[i] + new Vector3(-0.3f, 0, 0);
            }
        }

    }

    /// <summary>
    /// 进入视野
    /// </summary>
    public void EnterView()
    {
        // Spawning happens once per view entry; a full collapse clears m_hasCreateBoat so the next
        // entry rebuilds.
        if (!m_hasCreateBoat)
        {
            for (int i = 0; i < m_motherShips.Length; i++)
            {
                int mainShip = monsterDisplay == null ? 0 : monsterDisplay.GetMainShipID(i);   //根据主船的等级 决定生成哪个母船

                int oldID = -1;
                if(m_motherShips[i] != null)
                {
                    oldID = m_motherShipIDs[i];
                }
                // A slot is kept only when its ID matches the requested main ship and is nonzero.
                // For example, old 5 and new 5 keeps it; new 7 despawns it and spawns ID 7; new 0
                // despawns it and leaves the slot empty.
                if (m_motherShips[i] != null)
                {
                    if (oldID != mainShip || mainShip == 0)
                    {
                        PoolManager.Despawn(m_motherShips[i]);
                        m_motherShips[i] = null;
                        m_motherShipIDs[i] = -1;
                    }
                }
                

                if (m_motherShips[i] == null)
                {
                    if (mainShip != 0)
                    {
                        GameObject ship = FVBattleConfig.getMarchMainShip(mainShip, true);
                        ship.transform.parent = GetMotherShipRoot();
                        ship.transform.localPosition = GetMotherShipPos(i);
                        ship.transform.localEulerAngles = Vector3.zero;
                        ship.transform.localScale = Vector3.one;
                        m_motherShips[i] = ship;
                        m_motherShipIDs[i] = mainShip;
                    }                    
                }                
            }

            //创建小船
            for (int i = 0; i < m_ships.Length; i++)
            {
                // Mother ships are settled by now, so GetBoatShipPos includes m_allShipOff
                // whenever a slot is filled. A count of −1 is passed when there is no display
                // data.
                m_ships[i].CreateBoats(monsterDisplay == null ? -1 : monsterDisplay.GetDisplayNum(i));
                m_ships[i].transform.localPosition = GetBoatShipPos(i);
                m_ships[i].ResetGroupNotDisplay();
                m_ships[i].transform.localScale = Vector3.one;
            }            
            m_hasCreateBoat = true;
			if(m_childLod != null)
			{
	            // Child LOD controllers are registered and flagged for one update so they match
	            // the new boats; DestroyBoats unregisters them.
	            for (int i = 0; i < m_childLod.Length; i++)
	            {
	                if(m_childLod[i] != null)
	                {
	                    m_childLod[i].AddLodUpdateCallback();
	                    m_childLod[i].isNeedUpdateOnce = true;
	                }
	            }
			}
        }

        if (monsterDisplay != null)
        {
            // SetMonsterDisplay returns at once while m_hasInit is set, so clearing it first lets
            // every view entry reapply the current counts.
            m_hasInit = false;  //刷新
            SetMonsterDisplay(monsterDisplay.destroyer, monsterDisplay.submarine, monsterDisplay.gunboat, monsterDisplay.aircraft,monsterDisplay.needNPC);
            for (int i = 0; i < m_ships.Length; i++)
            {
                m_ships[i].RefreshFlot();
            }
        }

        isInLodView = true;
        SetMotherShipRootScale();
    }

    private void SetMotherShipRootScale()
    {
        Vector3 scale = Vector3.one; 

        if (m_motherShipRoot != null)
        {
            m_motherShipRoot.transform.localScale = scale;
        }
    }

    
    /// <summary>
    /// Adds the shared offset to the slot offset, then pulls it back by m_motherShipLodOff as the
    /// zoom value grows, using t = (307.57 − zoom) / 131.57. Zoom 307.57 gives t 0 and the
    /// pulled-back position; zoom 176 gives t 1 and the full position. Vector3.Slerp clamps t
    /// outside that range. With no boats in any group, the method returns the zero vector.
    /// </summary>
    Vector3 GetMotherShipPos(int index)
    {
        if (!HasShip())
        {
            return Vector3.zero;
        }

        float cur_flod = MainCameraController.Instance.GetCurFlod();

        Vector3 pos = m_motherShipOffSet[index] + m_allShipOff;
        
        float t = (k_maxLod - cur_flod) * 1f / lodDelta;
        return Vector3.Slerp(pos - m_motherShipLodOff, pos , t);
    }


    Vector3 GetBoatShipPos(int index)
    {
        return m_boatOffSet[index] + GetAllShipOff();
    }
  
    /// <summary>
    /// Frame order: gather, tutorial fire timer, next-step timer, idle clip, then zoom tracking. If
    /// the zoom changed, zoom tracking overrides mother ship positions the gather step set this
    /// frame.
    /// </summary>
    void Update()
    {
        UpdateGroupGather();
        UpdateDelayNpcFire();
        UpdateDelayNextStep();
        UpdateSpecialIdle();
        UpdateMotherShipPos();
      
    }

    public void UpdateGroupGather()
    {
        if (m_t < 0)
        {
            return;
        }

        m_t += m_dt;
        // At 1 the groups snap to their final positions and their m_flod and m_lodLevel are reset
        // to −1.
        if (m_t >= 1)
        {
            for (int i = 0; i < m_ships.Length; i++)
            {
                m_ships[i].transform.localPosition = GetBoatShipPos(i);
                m_ships[i].m_flod = -1;
                m_ships[i].m_lodLevel = -1;
            }
            m_t = -1;
            return;
        }
        else if (m_t <= 0)
        {
            // At 0 while collapsing, the groups are shrunk to zero at the origin and the big
            // monster is shown in their place. Mother ships are hidden, and the boats are
            // destroyed so the next EnterView rebuilds them.
            for (int i = 0; i < m_ships.Length; i++)
            {
                m_ships[i].transform.localPosition = Vector3.zero;
                m_ships[i].transform.localScale = Vector3.zero;
                m_ships[i].m_flod = -1;
                m_ships[i].m_lodLevel = -1;
            }

            TryToSetMonsterBigVisible(true);
            TryToSetMotherShipsVisible(false);
            DestroyBoats();
            m_hasCreateBoat = false;
            m_t = -1;
            return;
        }

        // Between the ends, groups and mother ships slide out from the origin. The step is per
        // frame, not per second: with m_dt 0.2 starting at 0, the gather ends after about five
        // frames.
        for (int i = 0; i < m_ships.Length; i++)
        {
            m_ships[i].transform.localPosition = Vector3.Slerp(Vector3.zero, GetBoatShipPos(i), m_t);
        }
        for (int i = 0; i < m_motherShips.Length; i++)
        {
            if (m_motherShips[i] != null)
            {
                m_motherShips[i].transform.localPosition = Vector3.Slerp(Vector3.zero, GetMotherShipPos(i), m_t);
            }
        }
    }

    public void UpdateMotherShipPos()
    {
        float cur_flod = MainCameraController.Instance.GetCurFlod();

        // Repositions only when the zoom value changes.
        if (m_curflod != cur_flod)
        {
            for (int i = 0; i < m_motherShips.Length; i++)
            {
                if (m_motherShips[i] != null)
                {
                    m_motherShips[i].transform.localPosition = GetMotherShipPos(i);
                }
            }
            m_curflod = cur_flod;
        }
    }
    //大船的空闲动画
    public void UpdateSpecialIdle()
    {
        // Counts down only while the big monster is shown. Each time it expires, the attack clip
        // plays and a new 3 to 10 second delay is drawn.
        if (m_IdleTime < 0 || !m_isMonsterBigVisible)
        {
            return;
        }
        m_IdleTime -= Time.deltaTime;
        if (m_IdleTime < 0)
        {
            m_IdleTime = Random.Range(3f, 10f);
            if (m_anim != null)
                m_anim.PlayAttack();
        }

    }
    

    //销毁所有的小船
    public void DestroyBoats()
    {
        // Clears boats in every group and unregisters the child LOD callbacks that EnterView
        // registered.
        for (int i = 0; i < m_ships.Length; i++)
        {
            m_ships[i].DestroyBoats();
        }
		if(m_childLod != null)
		{
	        for (int i = 0; i < m_childLod.Length; i++)
	        {
	            if(m_childLod[i] != null)
	            {
	                m_childLod[i].RemoveLodUpdateCallback();
	            }
	        }
		}
    }

    /// <summary>
    /// Pool spawn restarts the idle timer, restores unit scale and resets each group. It also
    /// clears m_hasInit so display counts are reapplied.
    /// </summary>
    public void OnSpawn(object sender, System.EventArgs e)
    {
        m_IdleTime = Random.Range(3f,10f);
        this.transform.localScale = Vector3.one;
        for (int i = 0; i < m_ships.Length; i++)
        {
            
            m_ships[i].ResetGroupNotDisplay();
            m_ships[i].m_flod = -1;
            m_ships[i].m_lodLevel = -1;
        }
        m_hasInit = false;
        m_isElite = false;
    }
    public void OnDespawn(object sender, System.EventArgs e)
    {        
        DestroyBoats();
        PoolManager.Despawn(m_MonsterBig);
        m_MonsterBig = null;
        m_IdleTime = -1;
        if (m_MonsterPlane != null)
        {
            PoolManager.Despawn(m_MonsterPlane);
            m_MonsterPlane = null;
        }

        m_anim = null;

        if (m_NPCBig != null)
        {
            // The fire effect came from Instantiate, not the pool, so it is destroyed before its
            // NPC parent is despawned.
            if (m_NPCBigFire != null)
            {
                Destroy(m_NPCBigFire);
                m_NPCBigFire = null;
            } 
            PoolManager.Despawn(m_NPCBig);
            m_NPCBig = null;
            
        }
        // With the flags cleared and the cached zoom at −1, the next spawn starts fresh: EnterView
        // rebuilds everything, and mother ships are repositioned on the next frame.
        m_isMonsterBigVisible = false;
        m_hasInit = false;
        m_hasCreateBoat = false;
        monsterDisplay = null;
        isInLodView = false;
        m_curflod = -1;
    }


    public void TryToSetMotherShipsVisible(bool visible)
    {
        for (int i = 0; i < m_motherShips.Length; i++)
        {
            if (m_motherShips[i] == null)
            {
                continue;
            }
            Common.SetObjectVisible(m_motherShips[i].transform, visible);
        }
        
    }

    public void TryToSetMonsterBigVisible(bool visible)
    {
        // Acts only on a real change and only when the big monster exists; the plane follows the
        // same visibility.
        if (m_isMonsterBigVisible != visible && m_MonsterBig != null)
        {
            Common.SetObjectVisible(m_MonsterBig.transform, visible);
            if (m_MonsterPlane != null)
            {
                Common.SetObjectVisible(m_MonsterPlane.transform, visible);
            }
            m_isMonsterBigVisible = visible;
        }
    }

    public void SetMonsterBigScale(float scale)
    {
        if (m_MonsterBig != null)
        {
            // At scale 1 the big monster gets 1.06 × m_scaleRelate, the NPC 0.4, and the level
            // mesh 2/3 × 0.85 ≈ 0.567.
            m_MonsterBig.transform.localScale = Vector3.one * scale * m_scaleRelate * 1.06f;
        }

        if (m_NPCBig != null)
        {
            m_NPCBig.transform.localScale = Vector3.one * scale * 0.4f;
        }
        
        m_LevelMesh.localScale = Vector3.one * scale * 2f / 3f * 0.85f;
    }
    /// <summary>
    /// 是否当前正在全局可见状态
    /// </summary>
    public void SetGroupActive(bool active, bool immediate = false)
    {
        // The gather state is shared, so every non-null group writes the same m_t and m_dt; only
        // the unit-scale reset at activation is per group.
        TryToSetMotherShipsVisible(active);

        for (int i = 0; i < m_ships.Length; i++)
        {
            if (m_ships[i] != null)
            {
                if (active)
                {
                    // m_t 1 with m_dt 0 lands in the m_t >= 1 branch of UpdateGroupGather and
                    // snaps the groups to their final positions.
                    if (immediate)
                    {
                        m_t = 1;
                        m_dt = 0;
                        UpdateGroupGather();
                    }
                    else
                    {
                        m_ships[i].transform.localScale = Vector3.one;
                        // A running gather keeps its progress, so a reversal continues from there:
                        // a collapse at m_t 0.6 switched to activation steps to 0.8, then 1.
                        if (m_t == -1)
                        {
                            m_t = 0;
                        }
                        m_dt = 0.2f;
                    }
                }
                else
                {
                    if (immediate)
                    {
                        // m_t 0 with m_dt 0 lands in the collapse branch, which hides the groups,
                        // shows the big monster and destroys the boats at once.
                        m_t = 0;
                        m_dt = 0;
                        UpdateGroupGather();
                    }
                    else
                    {
                        if (m_t == -1)
                        {
                            m_t = 1;
                        }
                        m_dt = -0.2f;
                    }
                }
            }
        }
    }



    public void SetMonsterDisplay(int destroyerNum, int submarineNum, int gunboatNum, int aircraftNum, bool needNPC = false)
    {
        // Runs once per init cycle; EnterView and OnSpawn clear m_hasInit to force a rerun.
        if (m_hasInit)
        {
            return;
        }

		int[] nums = new int[]{destroyerNum,submarineNum,gunboatNum,aircraftNum};
		int type1 = 0;
		int maxCost = 0;
		int temp = 0;

		// Groups 0 to 3 take the destroyer, submarine, gunboat and aircraft counts in that order,
		// so m_ships needs at least four entries.
		for(int i=0; i < 4; i++)
		{
			m_ships[i].SetDisplayByNum(nums[i],false);
			temp = BattleConfig.GetBoatCost((UVAnimBoatType)i)*nums[i];
			if(temp > maxCost)
			{
				maxCost = temp;		
				type1 = i;
			}
		}

        if (m_MonsterBig != null)
        {
            PoolManager.Despawn(m_MonsterBig);
            m_MonsterBig = null;
        }
        m_hasInit = true;
    }

    //假装进入了npc的范围，并开始打npc
    public void FakeAttackNpcBig()
    {
        // The first four groups attack the NPC, and a 2-second timer starts that
        // UpdateDelayNpcFire finishes. Without an NPC, the step-complete message is sent at once
        // instead.
        if (m_NPCBig != null)
        {
            for (int i = 0; i < 4; i++)
            {
                m_ships[i].StartAttack();
                m_ships[i].SetTarget(m_NPCBig);
            }
            m_delayAtkTime = 2f;
            TutorialMgr.getInstance().FocusNPC();
        }
        else
        {
            LuaMessageMgr.SendMessage("CSFTESetStepOK",string.Empty);
        }
    }

    //npcbig特效
    public void UpdateDelayNpcFire()
    {
        if (m_delayAtkTime < 0)
        {
            return;
        }
        m_delayAtkTime -= Time.deltaTime;
        // When the timer runs out the attack stops and any earlier fire effect is replaced. A new
        // effect is placed at the NPC and parented to it, then the step-complete message is sent.
        if (m_delayAtkTime <= 0)
        {
            m_delayAtkTime = -1;
            if (m_NPCBig != null)
            {
                for (int j = 0; j < 4; j++)
                {
                    m_ships[j].SetTarget(null);
                    m_ships[j].StopAttack();
                }

                if (m_NPCBigFire != null)
                {
                    Destroy(m_NPCBigFire);
                    m_NPCBigFire = null;
                }
                m_NPCBigFire = Instantiate(m_NPCFireParticle) as GameObject;
                m_NPCBigFire.transform.position = m_NPCBig.transform.position;
                m_NPCBigFire.transform.parent = m_NPCBig.transform;

                LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
            }
        }
    }

    //销毁npc
    public void DestroyNpc()
    {
        // The fire effect is parented under the NPC, so it is removed before the NPC is despawned.
        if (m_NPCBigFire != null)
        {
            Destroy(m_NPCBigFire);
            m_NPCBigFire = null;
        }

        PoolManager.Despawn(m_NPCBig);
        m_NPCBig = null;
        TutorialMgr.getInstance().m_isNpcDead = true;
    }

    //设置npc
    public void SetNpcDestroy()
    {
        // The NPC position is read before DestroyNpc clears m_NPCBig. The copied dead particle
        // removes itself after 2.5 seconds, and UpdateDelayNextStep sends the step-complete
        // message 1.5 seconds later.
        GameObject go = Instantiate(m_ships[0].m_deadParticle) as GameObject;
        go.transform.position = m_NPCBig.transform.position;
        Destroy(go,2.5f);
        DestroyNpc();
        m_delayNextStepTime = 1.5f;
    }

	//延时npc销毁
    public void UpdateDelayNextStep()
    {
        if (m_delayNextStepTime < 0)
        {
            return;
        }
        m_delayNextStepTime -= Time.deltaTime;
        if (m_delayNextStepTime <= 0)
        {
            m_delayNextStepTime = -1;
            LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
        }
    }

    /// <summary>
    /// 大船的随机偏移量
    /// </summary>
    /// <returns></returns>
    public Vector3 GetAllShipOff()
    {
        if(HasMotherShip())
        {
            return m_allShipOff;
        }
        else
        {
            return Vector3.zero;
        }

    }
    /// <summary>
    /// 判断这轮里面是否有母船
    /// </summary>
    /// <returns></returns>
    public bool HasMotherShip()
    {
        for (int i = 0; i < m_motherShips.Length; i++)
        {
            if (m_motherShips[i] != null)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// True when any group exists and holds at least one ship.
    /// </summary>
    public bool HasShip()
    {
        for (int i = 0; i < m_ships.Length; i++)
        {
            if (m_ships[i] != null)
            {
                if (m_ships[i].m_shipNum > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public Transform GetMotherShipRoot()
    {
        // Falls back to this object's transform when no mother ship root is assigned.
        if (m_motherShipRoot != null)
            return m_motherShipRoot.transform;
        return this.transform;
    }
}
