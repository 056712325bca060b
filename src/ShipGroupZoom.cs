/*
 * Runs a group of boat GameObjects placed at fixed local slots. It fetches boats from
 * UVAnimConfig, returns them through PoolManager, and drives their scale, visibility, movement and
 * attacks. Awake sizes the ship array and caches the slot positions. CreateBoats then fills the
 * slots, and the LOD methods scale the boats between m_lodList thresholds and show only the
 * indices that m_scaleControl lists for the current level. The HP and count methods hide ships
 * from the end of m_deadSeqIndex backwards, so its first entry is the last one left and serves as
 * the center boat. m_shipNum counts the ships now shown, and m_shipCount is the group size that HP
 * ratios are applied to.
 */
using System.Collections.Generic;
using UnityEngine;


//lod
public class ShipGroupZoom : MonoBehaviour
{
	/// <summary>
	/// OnTroopPrepare passes this group to troopPrepareCallback; when the callback is null, nothing
	/// is notified.
	/// </summary>
	public delegate void TroopPrepareCallback( ShipGroupZoom shipGroupZoom );

	public TroopPrepareCallback	troopPrepareCallback	= null;

	/// ///////////////////////////////////////////////////////////////////////////////////
    public int assetID;                                                                  //水军以及市场贸易船用到的大模型id

    public UVAnimBoatType m_boatType;													//船只Type
	public int 				m_boatLevel;												//船只等级
	public int[]			m_lodList;													//船只lod标示
	public int				m_lodLevel;													//船只lod等级
	public List<ShipGroupControl> m_scaleControl;										//船只大中小控制
	public float			m_flod;														//实时lod
	public GameObject[]		m_ships;													//船只列表
	public int				m_shipNum;													//当前船只数量
	public int				m_shipCount;												//船只数量
	public int				m_shipCreateCount;											//创建的船只数量
	public float			m_scale;													//缩放
	public bool				m_isAttacker;												//是否攻击方
	public bool				m_isMonster;												//是否怪物
	public int[]			m_deadSeqIndex;												//dead序列
	/// <summary>
	/// Set in Awake from the slot count. It caps SetGroupCount and SetDisplayByNum and bounds the
	/// loops of both reset methods.
	/// </summary>
	private int				k_maxCount;													//最大船只数量
	public Transform[]		m_shipPos;													//船只远点列表
	public Vector3[]		m_shipLocalPos;												//船只相对位置
	public Vector3[]		m_shipWorldPos;												//出船相对世界位置
	public Transform		m_centerObj;												//怪物的minmap中心
	public Transform		m_playerInfoObj;											//怪物boss的player info的中心
	public GameObject		m_deadParticle;												//怪物boss死亡粒子
	public bool				m_isVisible;												//startLod后是否呗visible
	public BattleHaloShowControl	haloControl;											//怪物boss的光圈效果控制
	public int				m_cost;													    //部队cost	

    public bool             m_hasInitShips;                                            //是否调用过CreateBoats;
    public bool             m_onlyDisplay;     //只用来做展示使用
	/// <summary>
	/// A copy of the slot positions taken in Awake. CreateBoats places boats from this copy, so a
	/// reused boat goes back to the slot it started in.
	/// </summary>
	private Vector3[]		m_shipPosCache;												//船只相对位置拷贝用于恢复船只的原始位置

    public delegate void AnimCallBack(GameObject obj);
    public AnimCallBack callback = null;
    void Awake()
	{
		// The starting value of -1 for flod and LOD level means no level has been applied yet.
		// GetRandomVisibleBoat returns null until a level is set.
		m_flod			= -1f;
		m_lodLevel		= -1;
		m_shipNum		= 0;
		m_shipCount		= 0;
        m_boatLevel     = 0;
		k_maxCount		= m_shipLocalPos.Length;
		
		// Skips the allocation when m_ships was already built, which keeps any boats already
		// stored in it.
		if (!m_hasInitShips)
		{
			m_hasInitShips         = true;
			m_ships		           = new GameObject[m_shipLocalPos.Length];
		}

		SetShipWorldPos();
		
		m_shipPosCache	= new Vector3[m_shipLocalPos.Length];
		
		for (int i = 0 ; i < m_shipLocalPos.Length ; i++)
		{
			m_shipPosCache[i] = m_shipLocalPos[i];
		}
		
		m_isVisible = true;
		
		m_cost = 0;
	}
	
	public void SetShipWorldPos()
	{
		// World position = group rotation times local slot offset, plus group position. For
		// example, a 90° turn about Y with local (1,0,0) and position (10,0,0) gives (10,0,-1).
		// SetMoveToTarget and SetRetreat read these values as each ship's starting offset. The
		// loop fills as many entries as m_shipPos has.
		m_shipWorldPos = new Vector3[m_shipLocalPos.Length];
		
		for (int i = 0 ; i < m_shipPos.Length ; i++)
		{
			m_shipWorldPos[i] = transform.rotation * m_shipLocalPos[i] + transform.position;
		}
	}
	public void CreateBoats(int maxCount = -1)
	{
        // With the default of -1, a nonzero m_shipCount from an earlier call sets the count;
        // otherwise all slots are filled. Larger requests are clamped. With 8 slots and
        // m_shipCount 5, CreateBoats() makes 5, and CreateBoats(12) makes 8.
        if (maxCount == -1 && m_shipCount != 0)
        {
            maxCount = m_shipCount;
        }

        m_shipCreateCount = maxCount < 0 ? m_shipLocalPos.Length : maxCount;

		if (m_shipCreateCount > m_shipLocalPos.Length)
		{
			m_shipCreateCount = m_shipLocalPos.Length;
		}
		
		if (!m_hasInitShips)
		{
			m_hasInitShips         = true;
			m_ships		           = new GameObject[m_shipLocalPos.Length];
		}
		
		for (int i = 0 ; i < m_shipCreateCount ; i ++)
		{
            GameObject boat = m_ships[i];

            // Only empty slots fetch a new boat; a boat already in a slot is reused as it is.
            if (m_ships[i] == null)
			{
                // The display variant is used only for display-only groups when the tutorial is
                // not offline; every other case gets the battle model.
                if (m_onlyDisplay && !TutorialMgr.getInstance().IsTutorialOffLine())
			    {
                    boat = UVAnimConfig.getDisplayBoatObjByBoatType(m_boatType, m_isMonster, m_boatLevel);
                }
                else
                {
                    boat = UVAnimConfig.getBattleBoatObjByBoatType(m_boatType, m_isMonster, m_boatLevel);
                }

                m_ships[i] = boat;
			}


			// Parent, position and rotation are reset on every call, so reused boats snap back to
			// their slots.
			boat.transform.parent		   = transform;
			boat.transform.localPosition   = m_shipPosCache != null ? m_shipPosCache[i] : m_shipLocalPos[i];
			boat.transform.localRotation   = Quaternion.identity;
			
			// Every boat must carry P_MapMonsterChangeMat, because its animation is stopped here
			// without a null check.
			m_ships[i].GetComponent<P_MapMonsterChangeMat>().m_anim.PlayStop(false);
			
            // Battle groups clear movement and shooting targets left over from earlier use, so a
            // reused boat does not keep chasing an old target.
            if (!m_onlyDisplay)
            {
                UVMoveComponent[] move = m_ships[i].GetComponentsInChildren<UVMoveComponent>(true);

                for (int j = 0, fi = move.Length; j < fi; j++)
                {
                    move[j].StopAll();
                }

                UVShootBase[] shoot = m_ships[i].GetComponentsInChildren<UVShootBase>(true);

                for (int j = 0, fi = shoot.Length; j < fi; j++)
                {
                    shoot[j].m_target = null;
                }
            }

		}
		
		m_shipNum		= m_shipCreateCount;
		m_shipCount		= m_shipNum;
	}

	public void CreateFlockingBoats(GameObject flockingHead, GameObject storeTroop, int maxCount= -1)
	{
		// Unlike CreateBoats, this always fetches a new boat for each slot it covers and
		// overwrites that slot.
		m_shipCreateCount = maxCount < 0 ? m_shipLocalPos.Length : maxCount;
		
		if (!m_hasInitShips)
		{
			m_hasInitShips         = true;
			m_ships		           = new GameObject[m_shipLocalPos.Length];
		}
		
		for (int i = 0 ; i < m_shipCreateCount ; i ++)
		{
			GameObject boat = UVAnimConfig.getBattleBoatObjByBoatType(m_boatType, m_isMonster, m_boatLevel);
			m_ships[i] = boat;
			// The boat is placed at its marker's world position before it is parented. Setting
			// transform.parent keeps the world position, so the boat stays on its marker.
			boat.transform.position = m_shipPos[i].position;
			m_ships[i].GetComponent<P_MapMonsterChangeMat>().m_anim.PlayStop(false);
			boat.transform.parent = transform;
			singleShipMoveBeta script =boat.AddComponent<singleShipMoveBeta>();
			script.storeTroop = storeTroop;
			script.parentObj = flockingHead;
	
		}

		m_shipNum		= m_shipCreateCount;
		m_shipCount		= m_shipNum;
	}

	public void CancelSingleShipMove()
	{
		// Removes the singleShipMoveBeta scripts that CreateFlockingBoats added, covering the
		// first m_shipNum slots. Object.Destroy takes effect at the end of the frame.
		for (int i = 0 ; i < m_shipNum ; i ++)
		{
			singleShipMoveBeta script = m_ships[i].GetComponent<singleShipMoveBeta>();
			if (script != null)
			{
				GameObject.Destroy(script);
			}
		}
	}

	/// <summary>
	/// After this method, m_hasInitShips is false, so the next CreateBoats allocates a fresh array.
	/// The boat level also returns to 0.
	/// </summary>
	public void DestroyBoats()
	{
		// Every slot is returned to the pool, including boats above the current create count.
		for (int i = 0 ; i < m_ships.Length ; i ++)
		{
			if (m_ships[i] != null)
			{
                PoolManager.Despawn(m_ships[i]);
			}
			m_ships[i] = null;
		}
		
		m_shipNum		= 0;
		m_shipCount		= 0;

        m_hasInitShips         = false;
        m_boatLevel = 0;
	}

    public void DestroyOctopusBoats(AnimCallBack cb = null)
    {
        // Octopus boats are not despawned here. Each one plays its die animation, and
        // OctopusAnimCallBack returns it to the pool. The slots are emptied at once, so the group
        // stops tracking those boats right away.
        for (int i = 0; i < m_shipCreateCount; i++)
        {
            if (m_ships[i] != null)
            {
                OctopusControl control = m_ships[i].GetComponent<OctopusControl>();
                OctopusBase Operator = control.mesh.GetComponent<OctopusBase>();
                Operator.PlayAnim(EOctopusAnim.Die, OctopusAnimCallBack);

            }
            m_ships[i] = null;
        }

        m_shipNum = 0;
        m_shipCount = 0;

        m_hasInitShips = false;
        m_boatLevel = 0;

        callback = cb;
    }

    public void OctopusAnimCallBack(OctopusBase sender, EOctopusAnim sta)
    {
        // Despawns the object two levels above the OctopusBase, then reports this group's
        // GameObject to the stored callback. This runs once for each dying octopus, so the
        // callback can fire several times.
        if (sta == EOctopusAnim.Die)
        {
            sender.PlayEffect(EOctopusEffect.Die, false);
            GameObject obj = sender.transform.parent.parent.gameObject;
            if (obj != null)
            {
                PoolManager.Despawn(obj);
            }

            if (callback != null)
            {
                callback(this.gameObject);
            }

        }
    }

	//加入船组lod等级(暂不用)
	public void SetFlod(float flod)
	{
		// An exact float match returns early, so an unchanged flod does not rescale every ship.
		if (m_flod == flod)
		{
			return;
		}
		
		m_flod = flod;

        UpdateDisPlayByLod(m_flod);
	}
	
	//切换船组lod时的刷新
	public void RefreshFlot()
	{
		// UpdateDisPlayByLod refreshes visibility only when the level changes, so this call forces
		// it even when the level is unchanged.
		UpdateDisPlayByLod(m_flod);
		int index = GetLevelByLod(m_flod);
		UpdateVisibleByLodLevel(index);
	}
	
	//加入船组显示隐藏(暂不用)
	public void SetVisible(bool visible)
	{
		// m_isVisible is read by UpdateVisibleByLodLevel. Showing goes through RefreshFlot, so
		// only the current level's display indices come back. Hiding covers every slot, and battle
		// groups also turn off shooting.
		m_isVisible = visible;
		
		if (visible)
		{
			RefreshFlot();
		}
		else
		{
			for (int i = 0 ; i < m_ships.Length ; i++)
			{
				if (m_ships[i] != null)
				{
                    Common.SetObjectVisible(m_ships[i].transform, false);

                    if (!m_onlyDisplay)
                    {
                        m_ships[i].GetComponent<UVShootBase>().m_enable = false;
                    }
				}
			}
		}
	}
	//刷新船组scale
	public void UpdateDisPlayByLod(float flod)
	{
		int i = GetLevelByLod(flod);
		float tinyScale, bigScale;
		ShipGroupControl shipGroupControl = m_scaleControl[i];
        tinyScale = shipGroupControl.smallScale;
        bigScale = m_scaleControl[i].bigScale;

        // Interpolates from smallScale at lodList[i] to bigScale at lodList[i+1], so m_lodList
        // needs an entry after level i. For example, with lodList {100,50,0}, flod 70, small 1 and
        // big 2: 1 + (100-70)*(2-1)/(100-50) = 1.6. The result is then multiplied by the boat
        // type's relative scale.
        m_scale = tinyScale + (m_lodList[i] - flod) * (bigScale - tinyScale) / (m_lodList[i] - m_lodList[i + 1]);

		m_scale *= UVAnimConfig.GetRelateScaleByBoatType(m_boatType, false);
		
		for (int j = 0; j < m_ships.Length; j++)
		{
			if (m_ships[j] != null)
			{
				m_ships[j].transform.localScale = Vector3.one * m_scale;
			}
		}
		
		if (m_lodLevel != i)
		{
			m_lodLevel = i;
			
            UpdateVisibleByLodLevel(i);
		}
	}
	
	//获得lod等级
	public int GetLevelByLod(float flod)
	{
		// Thresholds are read from index 1 onward, and the level is one less than the first
		// threshold that flod exceeds. With {100,50,20}, flod 70 gives 0 and flod 30 gives 1. flod
		// 10 exceeds none of them, so it falls through to 0.
		for (int i = 1 ; i < m_lodList.Length ; i++)
		{
			if (flod > m_lodList[i])
			{
				return i - 1;
			}
		}
		
		return 0;
	}
	
	//随机获得一只船对象
	public GameObject GetRandomVisibleBoat()
	{
		if (m_lodLevel < 0)
		{
			return null;
		}
		
		// Candidates are active ships in the current level's display list. Random.Range with
		// integers never returns its upper bound, so the index stays within the list.
		int[] displayIndexs = m_scaleControl[m_lodLevel].displayIndexs;
		int iCount = displayIndexs.Length;
		
		List<GameObject> list = new List<GameObject>();
		
		for (int i = 0; i < iCount ; i++ )
		{
			if (m_ships[displayIndexs[i]] != null && m_ships[displayIndexs[i]].activeSelf)
			{
				list.Add(m_ships[displayIndexs[i]]);
			}
		}
		
		if (list.Count == 0)
		{
			return null;
		}
		
		int randomIndex = Random.Range(0, list.Count);
		
		return list[randomIndex];
	}
	
	//刷新船只显示列表
	public void UpdateVisibleByLodLevel(int lodlevel)
	{
		// Hides every ship first, then shows only the listed ones. Ships whose activeSelf is false
		// (hidden by HP or count) are skipped, and when m_isVisible is false even listed ships
		// stay hidden.
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
			if (m_ships[i] != null)
			{
                Common.SetObjectVisible(m_ships[i].transform, false);
			}
		}
		
		int[] displayIndexs = m_scaleControl[lodlevel].displayIndexs;
		
		for (int i = 0 ; i < displayIndexs.Length ; i++)
		{
			if (m_ships[displayIndexs[i]] != null && m_ships[displayIndexs[i]].activeSelf)
			{
                Common.SetObjectVisible(m_ships[displayIndexs[i]].transform, m_isVisible);
			}
		}
		
		if (haloControl != null)
		{
			// The halo shows at LOD levels 0 to 2 and hides above them.
			if (lodlevel > 2)
			{
				haloControl.SetVisible(false);
			}
			else
			{
				haloControl.SetVisible(true);
			}
		}
	}
	
	
	public void SetShootBaseMap(BattleObjCreatorMap bocm,bool isattacker,bool ismonster,int specialeffect)
	{
		UVShootBase shootBase;
		for (int i = 0; i < m_ships.Length; i++)
		{
            if (m_ships[i] != null)
            {
                // Copies the battle context into each existing boat's UVShootBase, which every
                // boat is assumed to carry.
                shootBase = m_ships[i].GetComponent<UVShootBase>();

                shootBase.shipCreatorMap = bocm;

                shootBase.isAttacker = isattacker;
                shootBase.isMonster = ismonster;
                shootBase.m_specialEffect = specialeffect;
            }
		}
			
		
	}
	
	
	//设置群体移动方向
	public void SetMoveToTarget(Transform trans, bool needRot = true)
	{
		//trans.position 目标位置 m_shipWorldPos[i] 开始位置
		for (int i = 0; i < m_ships.Length ; i++)
		{
            if (m_ships[i] != null)
            {
				// Turns the ship's starting offset into the group's local axes, then rebuilds it
				// along the target's axes so the formation keeps its shape around the target. For
				// example, local (2,0,0) with the target turned 90° about Y (right = (0,0,-1))
				// becomes (0,0,-2).
				Vector3 posOff = transform.worldToLocalMatrix.MultiplyVector(m_shipWorldPos[i] - transform.position);

				Vector3 localPosOff = trans.right * posOff.x + trans.up * posOff.y + trans.forward * posOff.z;
				
				if (!needRot)
				{
					Vector3 pos = trans.position + localPosOff;

					// The look point is forced to the ship's starting height so LookAt stays
					// level. A mismatch is also logged.
					if (pos.y != m_shipWorldPos[i].y)
					{
						pos = new Vector3(pos.x, m_shipWorldPos[i].y, pos.z);
						Debug.LogError("Error Pos in LookAt: trans:" + trans.position + "  posOff:" + localPosOff + "    i:" + i + "    shipPos:" + m_shipWorldPos[i]);
					}
					m_ships[i].transform.LookAt(pos);
				}
				
				m_ships[i].GetComponent<UVMoveComponent>().GoTarget(trans, trans.position + localPosOff, false);
			}
		}
    }
	
	
	//设置脱离战斗状态
	public void SetRetreat(Transform trans, Vector3 retreatPos)
	{
		for (int i = 0; i < m_ships.Length ; i++)
		{
            if (m_ships[i] != null)
            {

				// Unlike SetMoveToTarget, the raw world offset is laid along the target's axes
				// here without first being turned into group-local axes.
				Vector3 posOff = m_shipWorldPos[i] - transform.position;
				Vector3 localPosOff = trans.right * posOff.x + trans.up * posOff.y + trans.forward * posOff.z;

                m_ships[i].GetComponent<UVMoveComponent>().InitRetreat(0, 17, retreatPos + localPosOff);

                m_ships[i].GetComponent<UVShootBase>().SetAttackStopAndRetreat();
            }
        }
	} 
  

	public void InitAllBoatsDir(float angle)
	{
		P_MapMonsterChangeMat pmmcm;
		MapBattleBoatUVAnim mbbua;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
			if (m_ships[i] != null)
			{
				// Applies the angle through P_MapMonsterChangeMat on each boat that has one.
				pmmcm = m_ships[i].GetComponent<P_MapMonsterChangeMat>();
				mbbua = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
				
				if (pmmcm != null)
				{
					pmmcm.SetMatAndLocalRotByAngle(angle, true);
				}
			}
		}
	} 
	
	
	public void StartAttack()
	{
		MapBattleBoatUVAnim mbbua;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
            if (m_ships[i] != null)
			{
				mbbua = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
				
				if (mbbua != null)
				{
					mbbua.PlayAttack();
				}
			}
		}
	} 
	
	
	public void StopAttack()
	{
		MapBattleBoatUVAnim mbbua;
		UVShootBase uvsb;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
            if (m_ships[i] != null)
            {
				mbbua = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
                uvsb = m_ships[i].GetComponent<UVShootBase>();

                if (mbbua != null)
				{
					mbbua.PlayStop(false);
				}

                if (uvsb != null)
                {
                    // Setting m_idleWaitTime to -1 is the value JudgeAttack requires before it
                    // lets a ship start attacking again.
                    uvsb.m_idleWaitTime = -1;
                }
            }
        }
	} 
	
	
	public void SetTarget(GameObject target)
	{
		MapBattleBoatUVAnim mbbua;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
			if (m_ships[i] != null)
			{
				mbbua = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
				
				if (mbbua != null)
				{
					mbbua.m_target = target;
				}
			}
		}
	} 
	
	
	/// <summary>
	/// 进入战斗范围时，船只判断是否接受攻击命令
	/// </summary>
	public void JudgeAttack()
	{
		// Only active ships that have all three components are considered. An attack starts only
		// when the move state is 0 or 1, the animation is not already attacking, and
		// m_idleWaitTime is -1.
		UVMoveComponent moveCom;
		MapBattleBoatUVAnim battleAnim;
		UVShootBase shootBase;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
            if (m_ships[i] != null && m_ships[i].activeSelf)
            {
				moveCom = m_ships[i].GetComponent<UVMoveComponent>();
				battleAnim = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
                shootBase = m_ships[i].GetComponent<UVShootBase>();

                if (moveCom == null || battleAnim == null || shootBase == null)
                {
                    continue;
                }

                if (moveCom.m_state == 1 || moveCom.m_state == 0)
                {
                    /// 不允许再次开始攻击
                    if (!battleAnim.isPlayAttack && shootBase.m_idleWaitTime == -1)
                    {
                        battleAnim.PlayAttack();
                    }
                }
            }
		}
	} 
	
	
	
	public void StartMove()
	{
		MapBattleBoatUVAnim mbbua;
		
		for (int i = 0 ; i < m_ships.Length ; i++)
		{
			if (m_ships[i] != null)
			{
				mbbua = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
				
				if (mbbua != null)
				{
					mbbua.PlayMove();
				}

                // Clearing m_isInit makes the material and rotation refresh from the boat's
                // current Y rotation.
                P_MapMonsterChangeMat matChange = m_ships[i].GetComponent<P_MapMonsterChangeMat>();
                if (matChange)
                {
                    matChange.m_isInit = false;
                    matChange.SetMatAndLocalRotByAngle(m_ships[i].transform.rotation.eulerAngles.y, false); 
                }
			}
		}
	} 
	
	
	public void UpdateBattleDisplayByHP(long hp, long maxhp, bool needParticle = true)
	{
		// At zero HP every active ship is hidden. Otherwise the ships left = ceil(m_shipCount ×
		// ratio), and ships are hidden from the end of m_deadSeqIndex. For example, m_shipCount 8
		// at 30 of 100 HP gives ceil(2.4) = 3, so entries 7 down to 3 are hidden. This method
		// never shows ships again.
		float hpPercent = hp * 1f / maxhp;
		
		int shipNumTarget;
		
		if (hpPercent == 0)
		{
			for (int i = 0 ; i < m_ships.Length ; i++)
			{
				if (m_ships[i] != null)
				{
					if (m_ships[i].activeSelf)
					{
						// A death particle spawns only when the ship's shooter is enabled, and it
						// is destroyed after 2.5 seconds. SetVisible(false) turns shooters off, so
						// ships hidden that way die without particles.
						if (needParticle && m_ships[i].GetComponent<UVShootBase>().m_enable)
						{
                            GameObject particle = GameObject.Instantiate(m_deadParticle) as GameObject;
							particle.transform.position = m_ships[i].transform.position;
							GameObject.Destroy(particle, 2.5f);
						}
						
						m_ships[i].SetActive(false);
					}
				}
			}
			
			m_shipNum = 0;
			
			return;
		}
		
		int sum = m_shipCount;
		
		//舰队一共还有几只船
		shipNumTarget = Mathf.CeilToInt(sum * hpPercent);
		
		int index = 0;

		while(shipNumTarget < m_shipNum)
		{
			index = m_deadSeqIndex[m_shipNum - 1];
			
			if (m_ships[index] != null)
			{
				if (needParticle && m_ships[index].GetComponent<UVShootBase>().m_enable)
				{
					GameObject particle = GameObject.Instantiate(m_deadParticle) as GameObject;
					particle.transform.position = m_ships[index].transform.position;
					GameObject.Destroy(particle, 2.5f);
				}
				
				m_ships[index].SetActive(false);
			}
			
			m_shipNum--;
		}
	} 
	
	
	//设置船只战斗表现数量
	public void SetGroupCount(int num)
	{
		// Activates the first num slots by array order rather than by dead sequence, and leaves
		// m_shipCount unchanged.
		if (num > k_maxCount)
		{
			num = k_maxCount;
		}
		
		m_shipNum = num;

        for (int i = 0; i < m_ships.Length; i++)
        {
            if (i < m_shipNum)
            {
                GameUtils.TrySetAcitve(m_ships[i], true);
            }
            else
            {
                GameUtils.TrySetAcitve(m_ships[i], false);
            }
        }
		
	} 

    public void SetAttackPauseState(bool isPause)
    {

        for (int i = 0; i < m_ships.Length; i++)
        {
            if (m_ships[i])
            {
                m_ships[i].GetComponent<UVShootBase>().SetAttackPauseState(isPause);
            }
        }
    }

    //暂停移动计时器
    public void SetMoveAttackPauseState(bool isPause)
    {
        // Sets the pause flag on every boat's UVMoveComponent. Each existing boat must carry that
        // component.
        for (int i = 0; i < m_ships.Length; i++)
        {
            if (m_ships[i])
            {
                m_ships[i].GetComponent<UVMoveComponent>().m_isNeedPause = isPause;
            }
        } 
    }

    public void CreateBoatsByHpPer(long hp, long maxhp, int num)
    {
        // Order matters: all boats are created first, then the group size comes from num, then HP
        // hides ships without particles.
        CreateBoats();
        SetDisplayByNum(num);
        UpdateBattleDisplayByHP(hp, maxhp, false);
        

    }

    public void CreateSoldierByNum(int num)
    {
        // Creates the boats, then shows the first num slots by array order.
        CreateBoats();
        SetGroupCount(num);
    }



    public void OnTroopPrepare()
    {
        if (troopPrepareCallback != null)
            troopPrepareCallback(this);

    }

    public void ResetGroupDisplay()
    {
        // Reactivates every slot up to k_maxCount and resets both counts to the full group.
        for (int i = 0; i < k_maxCount; i++)
        {
            if (m_ships[i] != null)
            {
                m_ships[i].SetActive(true);
            }
        }

        m_shipNum = k_maxCount;
        m_shipCount = m_shipNum;
    }

    /// <summary>
    /// The target is num / 100 rounded up, then clamped; for example, 250 gives 3. When fromDisplay
    /// is true, ships are only removed. When it is false, the first target entries of the dead
    /// sequence are reactivated. m_cost is the boat type's cost times num, not times the ship
    /// count.
    /// </summary>
    public void SetDisplayByNum(int num, bool fromDisplay=true)
    {
        //根据战力值来计算展示船只数量
        int shipNumTarget = (int)Mathf.Ceil(num / 100f);
        shipNumTarget = Mathf.Clamp(shipNumTarget, 0, k_maxCount);

        m_shipCount = shipNumTarget;

        int index = 0;
        int seqIndex = 0;
		//减少显示的船只
		if (fromDisplay)
		{
	        while (shipNumTarget < m_shipNum)
	        {
	            index = m_deadSeqIndex[m_shipNum - 1];
	
	            if (m_ships[index] != null)
	            {
	                m_ships[index].SetActive(false);
	            }
	
	            m_shipNum--;
	        }
		}
		else
		{
			//恢复展示的船只
			for (int i = 0; i < shipNumTarget; i ++)
			{
				seqIndex = m_deadSeqIndex[i];
				
				if (m_ships[seqIndex] != null)
	            {
	                m_ships[seqIndex].SetActive(true);
	            }
			}
			
			m_shipNum = shipNumTarget;
		}
        

        m_cost = BattleConfig.GetBoatCost(m_boatType) * num;
    }

	//重置群体不显示
    public void ResetGroupNotDisplay()
    {
        // Hides every slot and clears the shown count, the group size and the cost.
        for (int i = 0; i < k_maxCount; i++)
        {
            if (m_ships[i] != null)
            {
                m_ships[i].SetActive(false);
            }
        }

        m_shipNum = 0;
        m_shipCount = 0;
        m_cost = 0;
    }

    public Transform GetCenterBoatTransform()
    {
        // The first entry of the dead sequence is the last ship hidden, so it serves as the
        // group's center. Null is returned once that ship is inactive.
        if (m_ships[m_deadSeqIndex[0]] != null && m_ships[m_deadSeqIndex[0]].activeSelf)
        {
            return m_ships[m_deadSeqIndex[0]].transform;
        }
        return null;
    }

    public int GetCenterBoatAnim()
    {
        // Returns that ship's m_uvDisplayAnim, or 0 when the ship is inactive or has no
        // MapBattleBoatUVAnim.
        if (m_ships[m_deadSeqIndex[0]] != null && m_ships[m_deadSeqIndex[0]].activeSelf)
        {
            MapBattleBoatUVAnim _mbba = null;
            _mbba = m_ships[m_deadSeqIndex[0]].GetComponentInChildren<MapBattleBoatUVAnim>();
            if (_mbba)
            {
                return _mbba.m_uvDisplayAnim;
            }
        }
        return 0; 
    }

    public void SetBoatLevelAndNum(int level, int num)
    {
        // The boats fetched depend on the level, so a level change rebuilds them. DestroyBoats
        // sets m_boatLevel and m_shipCount to 0, so the level is stored before CreateBoats, which
        // then fills every slot.
        if (level != m_boatLevel)
        {
            DestroyBoats();
            m_boatLevel = level;
            CreateBoats();
        }

        SetGroupCount(num);
        m_boatLevel = level;
        RefreshFlot();
    }

    public int GetShipGroupFullCount()
    {
        // The slot count, which is the most ships the group can hold.
        return m_shipLocalPos.Length;
    }

    public void DestroyShipGroup()
    {
        GameObject.Destroy(gameObject);
    }

	public void SetShipCount(int num)
	{
		// Uses the same num / 100 rounding as SetDisplayByNum, but updates only the group size: no
		// ships are shown or hidden and the cost is unchanged.
		int shipNumTarget = (int)Mathf.Ceil(num / 100f);
        shipNumTarget = Mathf.Clamp(shipNumTarget, 0, k_maxCount);

        m_shipCount = shipNumTarget;
	}
}
