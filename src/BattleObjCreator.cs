/*
 * Manages one battle scene on the map. It spawns and tracks attacker and defender boat objects in
 * AttackList and DefendList. It adds up incoming normal and skill damage per position slot in
 * parallel index/damage lists, moves the main camera between the map view and a close battle view,
 * and fades a linear fog in and out for some skills. Each frame, Update first advances the fog
 * timeline and then the camera interpolation in toTarget. The HP and bar calls are reached only
 * when the camera is neither in Normal nor returning to it. ReadyToTransIn must come before
 * EnterBattleCreatBoatsEnd for a transition to start, and PrePareSkill must come before a skill's
 * damage refresh calls. OnSpawn and OnDespawn reset and tear down the instance when it is reused
 * from a pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// The parent for spawned boats (s_battleObjectRoot) and the prefab table (ShipTypePrefabs) are
/// static, so every instance of this component shares them; the lists, slot arrays and camera state
/// belong to each instance.
/// </summary>
public class BattleObjCreator : MonoBehaviour
{
	/// <summary>
	/// Makes sure transObjects fires only once per camera transition; zoomSon sets it and toTarget
	/// clears it when a transition finishes.
	/// </summary>
	public bool haszoomSon;

	////cache the surrender prefab
	public GameObject m_surrenderPrefab;
	/// <summary>
	/// Holds the single live surrender object; ShowSurrender does nothing while this reference is
	/// non-null.
	/// </summary>
	private GameObject m_surrenderObj;

    /// <summary>
    /// The order of the values matters: Near, Normal and Far are resting states and every value
    /// after Far is a transition, which is why startTransCamera, toTarget and isZoom compare
    /// against Far with greater-than.
    /// </summary>
    public enum CameraState
    {
        Near,
        Normal,
        Far,
        NormalToNear,
        NearToNormal,
        NormalToFar,
        FarToNormal
    };

    /// <summary>
    /// Plain data record that groups per-soldier entries under one troop id.
    /// </summary>
    public class BattleTroopInfo
    {
        public List<BattleSoldierInfo> soldiers;
        public long troopid;
    };

    /// <summary>
    /// Per-soldier record linking a parent id to its boat objects with count and HP figures.
    /// </summary>
    public class BattleSoldierInfo
    {
        public int parent_id;
        public List<GameObject> boat;
        public int count;
        public int num;
        public int hp_count;
        public int hp_num;
    };

    /// <summary>
    /// Snapshot of a camera pose and field of view; toTarget uses two of these as the start and end
    /// of an interpolation.
    /// </summary>
    public class CameraPara
    {
        public Vector3 pos;
        public Quaternion rot;
        public float fov;

        public CameraPara()
        {

        }

        public void Set(Vector3 p, Quaternion r, float f)
        {
            pos = p;
            rot = r;
            fov = f;
        }

        public void debugout()
        {
            Debug.Log(pos.ToString());
            Debug.Log(rot.ToString());
            Debug.Log(fov);

        }
    }

    /// <summary>
    /// Signature for the transObjects event; zoomSon raises it once per transition with a
    /// direction, the start state, the current progress t and the per-frame step deltaT.
    /// </summary>
    public delegate void ObjectsZoom(zoomdir zoom_dir, zoomstate zoom_state, float tstart, float tdelta);

    public Transform AtkBornPos;
    public List<Transform> AtkBackUpPos;
    public List<Transform> AttackPos;
    /// <summary>
    /// Slot table indexed by position index: entry i is the boat standing at AttackPos[i], and null
    /// means the slot is free; Awake and OnSpawn size it to AttackPos.Count.
    /// </summary>
    public Transform[] AttackPosObj;

    public Transform DefBornPos;
    public List<Transform> DefBackUpPos;
    public List<Transform> DefendPos;
    public Transform[] DefendPosObj;

    public Transform[] AtkRetreatPos;
    public Transform[] DefRetreatPos;

    /// <summary>
    /// Filled by InitShipTypePrefabs with 13 entries. Its length also marks how many low-numbered
    /// slots count as main slots in getAvailableAtkPos, getAvailableDefPos and the list compaction.
    /// </summary>
    public static GameObject[] ShipTypePrefabs;

    public List<GameObject> AttackList;
    public List<GameObject> DefendList;

    /// <summary>
    /// Awake sets these to 13. While a count is above zero, slot searches skip the main slots; at
    /// exactly zero the matching Update list compacts boats once and drops the count to -1, which
    /// disables it afterwards.
    /// </summary>
    public int MainAttackCount;
    public int MainDefendCount;

    public Transform nearCamera;
    public Transform NormalCamera;

    /// <summary>
    /// Number of frames a camera transition takes; deltaT is 1/changeFrame, so 20 gives a step of
    /// 0.05. With 0 the float division gives infinity, and the transition ends on its first frame.
    /// </summary>
    public int changeFrame;
    private float deltaT;
    /// <summary>
    /// Transition progress from 0 to 1, advanced by deltaT once per frame inside toTarget.
    /// </summary>
    private float t;

    private Vector3 defaultPos;
    private Quaternion defaultRot;
    private float defaultFov;

    /// <summary>
    /// createMainBoat adds 3500 per created boat to the attack and defend totals; UpdateMyHp
    /// divides by m_totalMyHp and skips the percentage while it is zero.
    /// </summary>
    private int m_totalAttackHp;
    private int m_totalDefendHp;
    private int m_totalMyHp;

    private bool m_enterBattleInit;
    /// <summary>
    /// Last computed percentages. m_myHpPerOld starts at -1, a value a real percentage cannot have,
    /// so the first computed value always counts as a change.
    /// </summary>
    private int m_attackHPPerOld;
    private int m_defendHpPerOld;
    private int m_myHpPerOld;
    public bool m_isCastSkillAttacker;
    private bool m_isBoatHPShow;
    private bool m_isCityHPShow;
    public Transform selectedShip;

    public Transform allPoints;
    private bool isAllPointsVisible;

    /// <summary>
    /// Set by ReadyToTransIn and consumed by EnterBattleCreatBoatsEnd or EnterBattleFail, so one
    /// ready call starts at most one transition.
    /// </summary>
    public bool m_readyToTransIn;

    /// <summary>
    /// Two pairs of parallel lists: entry k of an Indexs list is a slot index, and entry k of the
    /// matching Damages list is the damage added up for that slot. Each slot appears at most once.
    /// </summary>
    public List<int> DefendIndexs;
    public List<int> DefendDamages;
    public List<int> AttackIndexs;
    public List<int> AttackDamages;

    /// <summary>
    /// Same parallel layout for skill hits; PrePareSkill empties both lists, so they hold only the
    /// damage of the skill being prepared.
    /// </summary>
    public List<int> SkillTargetIndexs;
    public List<int> SkillTargetDamages;

    public SkillShootMissiles m_atkSkill;
    public SkillShootMissiles m_defSkill;

    private SkillConfig skillconfig;

    private int myTroopSide;
    public int SkillPos;

    public bool isNeedDespawn;

    Animator base_anim_control;

    /// <summary>
    /// Created on first use in Start under the name AllBattle and shared by all instances as the
    /// parent of the boats built by createMainBoat.
    /// </summary>
    static GameObject s_battleObjectRoot = null;

    ///////////skill fog////////////
    int m_skillFogState;    //0 empty, 1 fog in, 2 keep, 3 fog out
    /// <summary>
    /// Seconds since the current fog effect began; UpdateSkillFog advances it by Time.deltaTime.
    /// </summary>
    float m_skillFogT;
    float m_skillFogTCount;
    /// <summary>
    /// Lengths in seconds of the fade-in and fade-out phases of the fog effect.
    /// </summary>
    float m_skillFogInT;
    float m_skillFogOutT;
    /// <summary>
    /// Hold time, worked out in StartSkillFogIn as total time minus fade-in minus fade-out.
    /// </summary>
    float m_skillFogKeepT;
    /// <summary>
    /// Far fog end distance used outside an effect; during an effect the end distance moves between
    /// this value and m_skillFogEndDis.
    /// </summary>
    float m_skillFogLerp;
    float m_skillFogStartDis;
    float m_skillFogEndDis;

    //~~~~~debug damage packet index
    public int m_damagePacketIndex=0;

    public Animator m_FTEBattleCamera;

    public CameraState m_cameraState;
    /// <summary>
    /// The end poses of the camera transition; startTransCamera swaps them so the return trip runs
    /// the entry path backwards.
    /// </summary>
    private CameraPara m_CameraFrom;
    private CameraPara m_CameraTo;
    private CameraPara m_cameraDefault;

    /// <summary>
    /// zoomSon raises this without a null check, so at least one handler must be attached before a
    /// transition reaches t &gt;= 0.2.
    /// </summary>
    public event ObjectsZoom transObjects;



    /// <summary>
    /// Sets up the shared root, resets the HP counters, works out the camera step and gives the fog
    /// defaults so the fog end distance starts at the resting value of 150.
    /// </summary>
    void Start()
    {
        // The world map's main camera is the object that toTarget moves; nearCamera only supplies
        // a target pose.
        NormalCamera = WorldMapConfig.mainCamera;

		if (s_battleObjectRoot == null)
			s_battleObjectRoot = new GameObject("AllBattle");

        m_totalMyHp = 0;
        m_totalAttackHp = 0;
        m_totalDefendHp = 0;

        // -1 makes the first computed own-HP percentage count as new.
        m_myHpPerOld = -1;
        m_attackHPPerOld = 0;
        m_defendHpPerOld = 0;

        t = 0.0f;

        m_isBoatHPShow = false;
        m_isCityHPShow = false;

        deltaT = 1.0f / changeFrame;

        initCamera();

        Common.SetObjectVisible(allPoints, false);
        isAllPointsVisible = false;

        m_readyToTransIn = false;

        m_enterBattleInit = false;

        //初始化技能相关
        isNeedDespawn = false;
        // These defaults match the three-missile preset in the effect-based CastSkill: 7.4 s
        // total, 0.8 s in, 3.2 s out, resting end distance 150.
        skillconfig = SkillConfig.Instance;

        m_skillFogTCount = 7.4f;
        m_skillFogInT = 0.8f;
        m_skillFogOutT = 3.2f;
        m_skillFogLerp = 150f;
        RenderSettings.fogEndDistance = m_skillFogLerp;
    }

    /// <summary>
    /// Flips the visibility of the allPoints markers and keeps isAllPointsVisible in step so the
    /// next call reverses it.
    /// </summary>
    public void SwitchBattlePointOnOff()
    {
        if (isAllPointsVisible)
        {
            Common.SetObjectVisible(allPoints, false);
            isAllPointsVisible = false;
        }
        else
        {
            Common.SetObjectVisible(allPoints, true);
            isAllPointsVisible = true;
        }
    }

    /// <summary>
    /// Puts the HP totals and cached percentages back to their battle-start values, with -1 again
    /// as the own-HP sentinel.
    /// </summary>
    void Init()
    {
        m_totalMyHp = 0;
        m_totalAttackHp = 0;
        m_totalDefendHp = 0;

        m_myHpPerOld = -1;
        m_attackHPPerOld = 0;
        m_defendHpPerOld = 0;
    }

    /// <summary>
    /// Check that only logs: it finds the first main attacker boat with this troop id whose soldier
    /// types include soldiertype, compares its hp with the expected value and logs both on a
    /// mismatch. It stops at the first match, and the not-exist error is logged only when nothing
    /// matched.
    /// </summary>
    public void CheckAttackerHP(long troopid,int soldiertype,int hp)
    {
        foreach (GameObject attacker in AttackList)
        {
            CombatComponent attackercom = attacker.GetComponent<CombatComponent>();
            if (attackercom.m_boatType == BattleConfig.BoatType.k_Attack && attackercom.m_troopID == troopid && attackercom.isTroopSoldierType(soldiertype))
            {
                if (hp != attackercom.m_hp)
                {
                    Debug.LogError(m_damagePacketIndex.ToString() + " attacker:"+troopid.ToString()+" type:"+soldiertype+" hp not equal");
                    Debug.LogError("True hp is:"+attackercom.m_hp);
                    Debug.LogError("Expected hp is"+hp);
                }

                return;
            }
        }
        Debug.LogError("attacker:"+troopid.ToString() + " type:" + soldiertype + " not exist");
    }

    /// <summary>
    /// Mirror of CheckAttackerHP that searches DefendList for main defender boats.
    /// </summary>
    public void CheckDefenderHP(long troopid, int soldiertype, int hp)
    {
        foreach (GameObject defender in DefendList)
        {
            CombatComponent defendercom = defender.GetComponent<CombatComponent>();
            if (defendercom.m_boatType == BattleConfig.BoatType.k_Defend && defendercom.m_troopID == troopid && defendercom.isTroopSoldierType(soldiertype))
            {
                if (hp != defendercom.m_hp)
                {
                    Debug.LogError(m_damagePacketIndex.ToString() + " defender:" + troopid.ToString() + " type:" + soldiertype + " hp not equal");
                    Debug.LogError("True hp is:" + defendercom.m_hp);
                    Debug.LogError("Expected hp is" + hp);
                }

                return;
            }
        }
        Debug.LogError("defender:" + troopid.ToString() + " type:" + soldiertype + " not exist");
    }

    /// <summary>
    /// Adds damage to the matching main attacker's slot. The first k_Attack boat with the troop id
    /// and soldier type wins. For example, hits of 30 and then 20 on the boat in slot 5 leave
    /// AttackIndexs [5] and AttackDamages [50]. Zero or negative damage is dropped before any
    /// logging.
    /// </summary>
    public void RefreshAttackerByID(long troopid, int soldiertype, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        Debug.Log(m_damagePacketIndex.ToString() + ": Refresh attacker:" + troopid.ToString() + " type:" + soldiertype + " damage:" + damage); 

        foreach (GameObject attacker in AttackList)
        {
            CombatComponent attackercom = attacker.GetComponent<CombatComponent>();
            if(attackercom.m_boatType == BattleConfig.BoatType.k_Attack && attackercom.m_troopID == troopid && attackercom.isTroopSoldierType(soldiertype))
            {
                // The key is the boat's current slot index, not its troop id, so damage follows
                // the slot the boat stands in when the packet arrives.
                int index = attackercom.m_posIndex;
                int pos = AttackIndexs.IndexOf(index);
                if (pos < 0)
                {
                    AttackIndexs.Add(index);
                    AttackDamages.Add(damage);
                }
                else
                {
                    AttackDamages[pos] += damage;
                }
                return;
            }
        }

        Debug.LogError("mistake refresh attacker");
    }

    /// <summary>
    /// Same slot accumulation for attacker backup boats, matched by troop id alone because a backup
    /// boat carries no soldier-type filter here.
    /// </summary>
    public void RefreshAttackReinforceByID(long troopid, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        foreach (GameObject attacker in AttackList)
        {
            CombatComponent attackercom = attacker.GetComponent<CombatComponent>();
            if (attackercom.m_boatType == BattleConfig.BoatType.k_Attack_Backup && attackercom.m_troopID == troopid)
            {
                int index = attackercom.m_posIndex;
                int pos = AttackIndexs.IndexOf(index);
                if (pos < 0)
                {
                    AttackIndexs.Add(index);
                    AttackDamages.Add(damage);
                }
                else
                {
                    AttackDamages[pos] += damage;
                }
                return;
            }
        }

        Debug.LogError("mistake refresh attack reinforce");
    }

    /// <summary>
    /// Defender version of RefreshAttackerByID, writing into DefendIndexs and DefendDamages.
    /// </summary>
    public void RefreshDefenderByID(long troopid, int soldiertype, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        Debug.Log(m_damagePacketIndex.ToString() + ": Refresh defender:" + troopid.ToString() + " type:" + soldiertype + " damage:" + damage); 

        foreach (GameObject defender in DefendList)
        {
            CombatComponent defendercom = defender.GetComponent<CombatComponent>();
            if(defendercom.m_boatType == BattleConfig.BoatType.k_Defend && defendercom.m_troopID == troopid && defendercom.isTroopSoldierType(soldiertype))
            {
                int index = defendercom.m_posIndex;
                int pos = DefendIndexs.IndexOf(index);
                if (pos < 0)
                {
                    DefendIndexs.Add(index);
                    DefendDamages.Add(damage);
                }
                else
                {
                    DefendDamages[pos] += damage;
                }
                return;
            }
        }

        Debug.LogError("mistake refresh defender");

    }

    /// <summary>
    /// Adds damage to the slot of the first defender backup boat with this troop id.
    /// </summary>
    public void RefreshDefenderReinforceByID(long troopid, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        foreach (GameObject defender in DefendList)
        {
            CombatComponent defendercom = defender.GetComponent<CombatComponent>();
            if (defendercom.m_boatType == BattleConfig.BoatType.k_Defend_Backup && defendercom.m_troopID == troopid)
            {
                int index = defendercom.m_posIndex;
                int pos = DefendIndexs.IndexOf(index);
                if (pos < 0)
                {
                    DefendIndexs.Add(index);
                    DefendDamages.Add(damage);
                }
                else
                {
                    DefendDamages[pos] += damage;
                }
                return;
            }
        }

        Debug.LogError("mistake refresh defender reinforce");

    }


//////////////
    public void RefreshAttackByPos(int pos, int damage)
    {
        if (damage <= 0)
        {
            return;
        }
        int index = pos;
        int _pos = AttackIndexs.IndexOf(index);
        if (_pos < 0)
        {
            AttackIndexs.Add(index);
            AttackDamages.Add(damage);
        }
        else
        {
            AttackDamages[_pos] += damage;
        }
    }

    /// <summary>
    /// Turns a troop type id into a slot through BattleConfig.TroopDict before adding up damage.
    /// </summary>
    public void RefreshAttack(int id, int damage)
    {
        int index = BattleConfig.TroopDict[id];
        RefreshAttackByPos(index, damage);

    }

    public void RefreshDefendByPos(int pos, int damage)
    {
        if (damage <= 0)
        {
            return;
        }
        int index = pos;
        int _pos = DefendIndexs.IndexOf(index);
        if (_pos < 0)
        {
            DefendIndexs.Add(index);
            DefendDamages.Add(damage);
        }
        else
        {
            DefendDamages[_pos] += damage;
        }
    }

    /// <summary>
    /// Turns an id into a defend slot like RefreshAttack does, with one exception below.
    /// </summary>
    public void RefreshDefend(int id,int damage)
    {
        int index = BattleConfig.TroopDict[id];

        // This id always goes to the last defend slot, DefendPos.Count - 1. The TroopDict lookup
        // above still runs first, so the id must also be a key there.
        if (id == 4901001)      //主城
        {
            index = DefendPos.Count - 1;
        }

        RefreshDefendByPos(index, damage);
    }

    /// <summary>
    /// Adds a soldier type to the boat in a slot. pos 99 means the last defend slot. Otherwise the
    /// slot is pos plus the mapped value modulo 4; for example a mapped value of 6 with pos 4 gives
    /// 4 + 2 = slot 6. An empty slot logs and leaves the boat unchanged.
    /// </summary>
    public void RefreshBoatType(int pos, int boattype, int isattacker)
    {
        if (pos == 99)
        {
            pos = DefendPos.Count - 1;
        }
        else
        {
            int m = BattleConfig.TroopDict[boattype];
            pos = (m % 4) + pos;
        }
        if (isattacker == 1)
        {
            if (AttackPosObj[pos] == null)
            {
                Debug.Log("Wrong refresh boat type");
                return;
            }
            AttackPosObj[pos].GetComponent<CombatComponent>().m_soldierTypes.Add(boattype);
        }
        else
        {
            if (DefendPosObj[pos] == null)
            {
                Debug.LogError("Wrong refresh boat type");
                return;
            }
            DefendPosObj[pos].GetComponent<CombatComponent>().m_soldierTypes.Add(boattype);
        }
    }
	
	/// <summary>
	/// Builds 8 boats for the attacking side: troop ids 0 to 7, slots 4 to 11, 100 of 100 HP each.
	/// Each gets a random entry from the first 12 fake names and the first 4 fake types, since the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	public void CreateFakeForKve() {
		int count = 8;
		for (int i = 0; i < count; ++i) {
			EnterBattleCreateBoat (i, KveFakeConfig.fakeTroopNames[UnityEngine.Random.Range(0, 12)], 
				KveFakeConfig.fakeTroopTypes[UnityEngine.Random.Range(0, 4)], i + 4, 100, 100, 1, 0, true);
		}
		return;
	}

    public void EnterBattleCreateBoat(long troopid, string troopname, int soldiertype, int pos, int hp, int maxhp, int isattacker, int istroopMine, bool isreinforce,bool isinbattle=false,int ismonster=0)
    {
    }

	/// <summary>
	/// Passes the side flag to the boat's MonsterChangeShadow if it has one; boats without that
	/// component are left unchanged.
	/// </summary>
	public void CheckShowShadow(GameObject boat, int isattack)
	{
		MonsterChangeShadow mcs = boat.GetComponent<MonsterChangeShadow> ();
		if (mcs != null) {
			mcs.ShowMonsterShadow(isattack);
		}
	}

    /// <summary>
    /// Resets the per-battle counters, marks entry setup as begun, restarts damage packet numbering
    /// at 1 and clears the recorded own side to -1.
    /// </summary>
    public void EnterBatteleBegin()
    {
        m_totalAttackHp = 0;
        m_totalDefendHp = 0;
        m_totalMyHp = 0;

        m_myHpPerOld = -1;
        m_attackHPPerOld = 0;
        m_defendHpPerOld = 0;

        m_enterBattleInit = true;

        m_isBoatHPShow = false;
        m_isCityHPShow = false;

        m_damagePacketIndex = 1;

        myTroopSide = -1;
    }

    /// <summary>
    /// Starts the camera transition only if ReadyToTransIn was called, then clears the flag so a
    /// later call cannot start another one.
    /// </summary>
    public void EnterBattleCreatBoatsEnd()
    {
        if (m_readyToTransIn)
        {
            startTransCamera();

            m_readyToTransIn = false;
        }
    }

    /// <summary>
    /// Drops a pending transition request without moving the camera.
    /// </summary>
    public void EnterBattleFail()
    {
        if (m_readyToTransIn)
        {
            m_readyToTransIn = false;
        }
    }

    void QuitBattle()
    {
        destroyAllObj();
    }

    /// <summary>
    /// For each prefab index i, creates one attacker at AtkBornPos facing and moving to
    /// AttackPos[i] and one defender at DefBornPos heading to DefendPos[i]. Each starts hidden at
    /// its small scale and is registered in slot i and in its side's list. AttackPos and DefendPos
    /// need at least as many entries as ShipTypePrefabs.
    /// </summary>
    void createMainBoat()
    {
        for (int i = 0; i < ShipTypePrefabs.Length; i++)
        {
            GameObject newAtkBoatObj = Instantiate(ShipTypePrefabs[i], AtkBornPos.position, AtkBornPos.rotation) as GameObject;
            newAtkBoatObj.transform.parent = s_battleObjectRoot.transform;
            newAtkBoatObj.transform.LookAt(AttackPos[i]);
            newAtkBoatObj.GetComponent<MoveComponent>().m_target = AttackPos[i];

            // Boats start hidden and shrunk; they rely on the transObjects zoom sequence and their
            // ObjectZoom to appear.
            newAtkBoatObj.GetComponent<ObjectZoom>().isVisible = false;
            newAtkBoatObj.GetComponent<ObjectZoom>().Parent = transform;
            newAtkBoatObj.transform.localScale = Vector3.one * newAtkBoatObj.GetComponent<ObjectZoom>().smallscale;
            Common.SetObjectVisible(newAtkBoatObj.transform, false);

            newAtkBoatObj.GetComponent<ShootBase>().isAttacker = true;
            newAtkBoatObj.GetComponent<ShootBase>().shipCreator = this;

            newAtkBoatObj.GetComponent<CombatComponent>().shipCreator = this;
            newAtkBoatObj.GetComponent<CombatComponent>().m_boatType = BattleConfig.BoatType.k_Attack;
            newAtkBoatObj.GetComponent<CombatComponent>().m_posIndex = i;

            AttackPosObj[i] = newAtkBoatObj.transform;
            AttackList.Add(newAtkBoatObj);

            // A fixed 3500 per boat feeds the attack and defend totals used for percentages.
            m_totalAttackHp += 3500;

            GameObject newDefBoatObj = Instantiate(ShipTypePrefabs[i], DefBornPos.position, DefBornPos.rotation) as GameObject;
            newDefBoatObj.transform.parent = s_battleObjectRoot.transform;
            newDefBoatObj.transform.LookAt(DefendPos[i]);
            newDefBoatObj.GetComponent<MoveComponent>().m_target = DefendPos[i];

            newDefBoatObj.GetComponent<ObjectZoom>().isVisible = false;
            newDefBoatObj.GetComponent<ObjectZoom>().Parent = transform;
            newDefBoatObj.transform.localScale = Vector3.one * newDefBoatObj.GetComponent<ObjectZoom>().smallscale;
            Common.SetObjectVisible(newDefBoatObj.transform, false);

            newDefBoatObj.GetComponent<ShootBase>().isAttacker = false;
            newDefBoatObj.GetComponent<ShootBase>().shipCreator = this;

            newDefBoatObj.GetComponent<CombatComponent>().shipCreator = this;
            newDefBoatObj.GetComponent<CombatComponent>().m_boatType = BattleConfig.BoatType.k_Defend;
            newDefBoatObj.GetComponent<CombatComponent>().m_posIndex = i;

            DefendPosObj[i] = newDefBoatObj.transform;
            DefendList.Add(newDefBoatObj);

            m_totalDefendHp += 3500;
        }
    }

    /// <summary>
    /// Returns the first free attack slot, or -1 when all are taken. While MainAttackCount is above
    /// zero, the search starts after the main slots; with 13 prefabs the first candidate is slot
    /// 13.
    /// </summary>
    private int getAvailableAtkPos()
    {
        int startIndex = 0;

        if (MainAttackCount > 0)
        {
            startIndex = ShipTypePrefabs.Length;
        }

        for (int i = startIndex; i < AttackPos.Count; ++i)
        {
            if (AttackPosObj[i] == null)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Defender mirror of getAvailableAtkPos, driven by MainDefendCount.
    /// </summary>
    private int getAvailableDefPos()
    {
        int startIndex = 0;

        if (MainDefendCount > 0)
        {
            startIndex = ShipTypePrefabs.Length;
        }

        for (int i = startIndex; i < DefendPos.Count; ++i)
        {
            if (DefendPosObj[i] == null)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Moves boats from outer slots into free main slots. It runs only when MainAttackCount is
    /// exactly 0 and some main slot is free, then lowers the count to -1 so it never runs again.
    /// </summary>
    private void UpdateAtkList()
    {
        if (MainAttackCount < 0)
            return;
            
        int atkPosIndex = getAvailableAtkPos();

        if (MainAttackCount > 0 || atkPosIndex >= ShipTypePrefabs.Length || atkPosIndex < 0)
        {
            return;
        }

        for (int i = 0; i < AttackList.Count; ++i)
        {
            GameObject boatObj = AttackList[i];

            // Boats already in main slots stay where they are; only boats at slot
            // ShipTypePrefabs.Length or above are moved inward.
            if (boatObj.GetComponent<CombatComponent>().m_posIndex < ShipTypePrefabs.Length)
            {
                continue;
            }

            // The boat's new slot is filled before its old slot is cleared, so the table never
            // loses track of it. The boat then sails to the new target.
            AttackPosObj[atkPosIndex] = boatObj.transform;
            AttackPosObj[boatObj.GetComponent<CombatComponent>().m_posIndex] = null;

            boatObj.GetComponent<CombatComponent>().m_posIndex = atkPosIndex;
            boatObj.GetComponent<MoveComponent>().GoTarget(AttackPos[atkPosIndex]);

            // The next search starts from slot 0 again because the count is 0. If the only free
            // slot is now the one just emptied outside the main range, the loop stops.
            atkPosIndex = getAvailableAtkPos();

            if (atkPosIndex >= ShipTypePrefabs.Length)
            {
                break;
            }
        }

        --MainAttackCount;
    }


    /// <summary>
    /// Defender mirror of UpdateAtkList. Here the free-slot search runs before the negative-count
    /// check, which has no effect on the result.
    /// </summary>
    private void UpdateDefList()
    {
        int defPosIndex = getAvailableDefPos();

        if (MainDefendCount < 0)
            return;

        if (MainDefendCount > 0 || defPosIndex >= ShipTypePrefabs.Length || defPosIndex < 0)
        {
            return;
        }

        for (int i = 0; i < DefendList.Count; ++i)
        {
            GameObject boatObj = DefendList[i];

            if (boatObj.GetComponent<CombatComponent>().m_posIndex < ShipTypePrefabs.Length)
            {
                continue;
            }

            DefendPosObj[defPosIndex] = boatObj.transform;
            DefendPosObj[boatObj.GetComponent<CombatComponent>().m_posIndex] = null;

            boatObj.GetComponent<CombatComponent>().m_posIndex = defPosIndex;
            boatObj.GetComponent<MoveComponent>().GoTarget(DefendPos[defPosIndex]);

            defPosIndex = getAvailableDefPos();

            if (defPosIndex >= ShipTypePrefabs.Length)
            {
                break;
            }
        }

        --MainDefendCount;
    }

	// Use this for initialization
    void Awake()
    {
        // Slot tables match the number of position markers set up in the scene. Both main counts
        // start at 13, the same as the prefab table size.
        AttackPosObj = new Transform[AttackPos.Count];
        DefendPosObj = new Transform[DefendPos.Count];

        MainAttackCount = 13;
        MainDefendCount = 13;
    }

    /// <summary>
    /// Order matters: the fog advances every frame, and the camera step runs before the state
    /// check, so the frame that finishes a return to Normal already skips the HP calls below.
    /// </summary>
    void Update()
    {
        UpdateSkillFog();

        toTarget();

        if (m_cameraState == CameraState.Normal || m_cameraState == CameraState.NearToNormal)
        {
            return;
        }

        UpdateTotalHp();
        UpdateAllHpBar();

        if (m_cameraState == CameraState.Near)
        {
            UpdateEndBattleCamera();
        }

    }

    /// <summary>
    /// Fog end distance over time. During fade-in it falls linearly from the resting value to the
    /// target, it holds during the hold phase, and during fade-out it rises back. With the gas bomb
    /// preset (7.25 target, 150 resting, 0.8 s in, 2.8 s out, 7.0 s total, 3.4 s hold), t = 0.4
    /// gives 150 - 0.5 × 142.75 = 78.625, and t = 5.6 gives 7.25 + 0.5 × 142.75 = 78.625 again.
    /// </summary>
    private void UpdateSkillFog()
    {
        if (m_skillFogState == 0)     //空空如也！
            return;

        // The total-time check runs before the phase checks, so the first frame past the total
        // time switches the fog off instead of drawing the last fade-out value.
        if (m_skillFogT > m_skillFogTCount)     //超时
        {
            DisableSkillFog();
            return;
        }

        if (m_skillFogT <= m_skillFogInT)         //进场
        {
            RenderSettings.fogEndDistance = m_skillFogLerp - m_skillFogT / m_skillFogInT * (m_skillFogLerp - m_skillFogEndDis);
            m_skillFogState = 1;
        }
        else if (m_skillFogT <= m_skillFogInT + m_skillFogKeepT)    //用力保持
        {
            // The hold value is written only on the first hold frame; later hold frames just
            // advance the clock.
            if (m_skillFogState == 2)
            {
                m_skillFogT += Time.deltaTime;
                return;
            }

            RenderSettings.fogEndDistance = m_skillFogEndDis;        //已就位
            m_skillFogState = 2;
        }
        else                                                        //退场
        {
            RenderSettings.fogEndDistance = m_skillFogEndDis + (m_skillFogT - (m_skillFogInT + m_skillFogKeepT)) / m_skillFogOutT * (m_skillFogLerp - m_skillFogEndDis);
            m_skillFogState = 3;
        }

        m_skillFogT += Time.deltaTime;
    }

    /// <summary>
    /// Turns fog off and resets the distances to the last effect's start value and resting end
    /// value, setting the state back to idle.
    /// </summary>
    private void DisableSkillFog()
    {
        RenderSettings.fog = false;
        RenderSettings.fogStartDistance = m_skillFogStartDis;
        RenderSettings.fogEndDistance = m_skillFogLerp;
        m_skillFogState = 0;
    }

    /// <summary>
    /// Starts a fog effect from time zero, with the fog in linear mode and the given start distance
    /// and colour. If startT plus endT is larger than Tcount, the hold time is negative and the
    /// hold phase is skipped.
    /// </summary>
    public void StartSkillFogIn(float fogstartdis, float fogenddis, float foglerp, Color color, float Tcount, float startT, float endT)
    {
        m_skillFogStartDis = fogstartdis;
        m_skillFogEndDis = fogenddis;
        m_skillFogTCount = Tcount;
        m_skillFogInT = startT;
        m_skillFogOutT = endT;
        m_skillFogLerp = foglerp;
        m_skillFogKeepT = m_skillFogTCount - m_skillFogInT - m_skillFogOutT;

        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogStartDistance = m_skillFogStartDis;
        RenderSettings.fogColor = color;

        // Calling this during a running effect restarts the timeline from the beginning.
        m_skillFogT = 0f;
        m_skillFogState = 1;
    }

    private void UpdateEndBattleCamera()
    {
        
    }

    /// <summary>
    /// Creates the three pose holders only when missing, so existing snapshots survive, and always
    /// puts the state back to Normal.
    /// </summary>
    private void initCamera()
    {
        if (m_CameraFrom == null)
            m_CameraFrom = new CameraPara();
        if (m_CameraTo == null)
            m_CameraTo = new CameraPara();
        if (m_cameraDefault == null)
            m_cameraDefault = new CameraPara();

        m_cameraState = CameraState.Normal;
    }

    public void ReadyToTransIn()
    {
        m_readyToTransIn = true;
    }

    /// <summary>
    /// Starts a transition from a resting state. Normal goes toward Near, taking the current main
    /// camera pose as the start and nearCamera's pose as the end. Near goes back by swapping the
    /// two poses. Far and any call made during a transition do not start one.
    /// </summary>
    public void startTransCamera()
    {
        if (m_cameraState > CameraState.Far)
            return;

        switch (m_cameraState)
        {
            case CameraState.Normal:
                initCamera();
                m_cameraState = CameraState.NormalToNear;
                // The start pose is read from the live main camera at this moment, so the return
                // trip brings the camera back to wherever it was before the battle.
                m_CameraFrom.Set(NormalCamera.position, NormalCamera.rotation, NormalCamera.GetComponent<Camera>().fieldOfView);
                m_CameraTo.Set(nearCamera.position, nearCamera.rotation, nearCamera.GetComponent<Camera>().fieldOfView);
				WorldMapMgr.getInstance().HideAllTroops();
				WorldMapMgr.getInstance().HideAllText();
				// Map troops, labels and other map objects are hidden for the battle; the Near
				// branch reverses these three calls.
				WorldMapMgr.getInstance().HideObjForBattle(true, transform.parent.gameObject);
                swf2D.is3DTo2DEnable = false;

                t = 0f;
                break;
            case CameraState.Near:
                m_cameraState = CameraState.NearToNormal;
                // Swapping instead of reading nearCamera again makes the return run the exact
                // recorded entry path in reverse.
                CameraPara swapPara = m_CameraFrom;
                m_CameraFrom = m_CameraTo;
                m_CameraTo = swapPara;
                WorldMapMgr.getInstance().ShowAllTroops();
                WorldMapMgr.getInstance().ShowAllText();
                WorldMapMgr.getInstance().HideObjForBattle(false, transform.parent.gameObject);

                BattleObjCreatorMap crepoint = gameObject.GetComponent<BattleObjCreatorMap>();
                if (crepoint != null)
                    gameObject.GetComponent<BattleObjCreatorMap>().CheckShowBattleRing();
                t = 0f;

                HideSurrender();
                // Any running skill fog is cut off at once when the camera leaves the battle.
                DisableSkillFog();
                break;
		default:
			Debug.LogError("Wrong m_cameraState");
			break;
        }
    }

    /// <summary>
    /// For a selected boat that is alive, not a city and not owned by the player, reads its HP and
    /// name and turns its world position into 2D screen coordinates through GameUtils. The first
    /// such frame sets m_isBoatHPShow.
    /// </summary>
    private void UpdateSelectHp()
    {
        if (selectedShip != null)
        {
            CombatComponent shipCom = selectedShip.GetComponent<CombatComponent>();
            if (!shipCom.isAlive() || shipCom.isCity() || shipCom.m_isMine)
            {
                return;
            }

            int hp = shipCom.m_hp;
            int hpmax = shipCom.m_maxHp;
            Vector3 pos = Camera.main.WorldToScreenPoint(selectedShip.position);
            int x = GameUtils.TransTo2DFlashX((int)pos.x);
            int y = GameUtils.TransTo2DFlashY((int)pos.y);

            string name = shipCom.m_name;
            if (!m_isBoatHPShow)
            {
                m_isBoatHPShow = true;
            }
        }
    }

    /// <summary>
    /// Works on the first city boat in DefendList only, projecting it to 2D and working out an
    /// integer HP percentage; for example 750 of 1000 gives 75. A max HP of 0 leaves the percentage
    /// at 0 instead of dividing by zero.
    /// </summary>
    private void UpdateCityHpShow()
    {
        foreach (GameObject defender in DefendList)
        {
            CombatComponent defendercom = defender.GetComponent<CombatComponent>();
            if (defendercom.isCity())
            {
                int hp = defendercom.m_hp;
                int hpmax = defendercom.m_maxHp;
                Vector3 pos = Camera.main.WorldToScreenPoint(defender.transform.position);
                int x = GameUtils.TransTo2DFlashX((int)pos.x);
                int y = GameUtils.TransTo2DFlashY((int)pos.y);

                string name = defendercom.m_name;
                int hppert = 0;
                if (hpmax != 0)
                    hppert = hp * 100 / hpmax;

                return;
            }
        }
    }

    /// <summary>
    /// Projects every boat not owned by the player, on both sides, into 2D screen coordinates and
    /// reads its name.
    /// </summary>
    private void UpdateAllBarShow()
    {
        foreach (GameObject defender in DefendList)
        {
            CombatComponent defendercom = defender.GetComponent<CombatComponent>();
            if (defendercom.m_isMine)
                continue;

            Vector3 pos = Camera.main.WorldToScreenPoint(defender.transform.position);
            int x = GameUtils.TransTo2DFlashX((int)pos.x);
            int y = GameUtils.TransTo2DFlashY((int)pos.y);

            string name = defendercom.m_name;
            int hppert = 0;
        }

        foreach (GameObject attacker in AttackList)
        {
            CombatComponent attackercom = attacker.GetComponent<CombatComponent>();
            if (attackercom.m_isMine)
                continue;

            Vector3 pos = Camera.main.WorldToScreenPoint(attacker.transform.position);
            int x = GameUtils.TransTo2DFlashX((int)pos.x);
            int y = GameUtils.TransTo2DFlashY((int)pos.y);

            string name = attackercom.m_name;
        }
    }

    private void UpdateMyHpShow()
    {
    }

    private void UpdateAllHpBar()
    {
        UpdateMyHpShow();
    }

    /// <summary>
    /// Adds up the current HP of every boat flagged as the player's on both sides and turns it into
    /// a truncated percentage of m_totalMyHp; for example 1750 of 3500 gives 50. The cached value
    /// changes only when the result differs.
    /// </summary>
    private void UpdateMyHp()
    {
        int myhp = 0;
        foreach (GameObject attacker in AttackList)
        {
            if (attacker.GetComponent<CombatComponent>().m_isMine)
            {
                myhp += attacker.GetComponent<CombatComponent>().m_hp;
            }
        }
        foreach (GameObject defender in DefendList)
        {
            if (defender.GetComponent<CombatComponent>().m_isMine)
            {
                myhp += defender.GetComponent<CombatComponent>().m_hp;
            }
        }

        int myhpper = 0;
        if (m_totalMyHp != 0)
        {
            myhpper = (int)((float)myhp / (float)m_totalMyHp * 100.0f);
            if (myhpper != m_myHpPerOld)
            {
                m_myHpPerOld = myhpper;
            }
        }
    }

    private void UpdateTotalHp()
    {
    }

    public void StartRetreat(long troop_id, int tnow, int tcount)
    {
        
    }

    /// <summary>
    /// Every boat on either side with this troop id starts its reinforcement movement with its side
    /// flag, its current slot and the given time values.
    /// </summary>
    public void StartReinforce(long troop_id, int tnow, int tcount)
    {
        Debug.Log("start reinforcement");

        foreach (GameObject attacker in AttackList)
        {
            long _troopid = attacker.GetComponent<CombatComponent>().m_troopID;
            if(_troopid == troop_id)
            {
                Debug.Log("reinforcement id:" + _troopid);
                attacker.GetComponent<MoveComponent>().InitReinforcement(true, attacker.GetComponent<CombatComponent>().m_posIndex, tnow, tcount);
            }
        }

        foreach (GameObject defender in DefendList)
        {
            long _troopid = defender.GetComponent<CombatComponent>().m_troopID;
            if (_troopid == troop_id)
            {
                Debug.Log("reinforcement id:" + _troopid);
                defender.GetComponent<MoveComponent>().InitReinforcement(false, defender.GetComponent<CombatComponent>().m_posIndex, tnow, tcount);
            }
        }


    }

    public void StartMoveToP2(long troop_id, int start_index, int end_index, int tnow, int tcount)
    {

    }

    public void SetBoatDead(long troop_id, int parent_soldiertype = -1)
    {
        
    }

    /// <summary>
    /// Adds skill damage to the first boat on the side opposite the caster that has this troop id
    /// and is either a backup boat or matches the parent soldier type. m_isCastSkillAttacker, set
    /// by PrePareSkill, decides which list is searched.
    /// </summary>
    public void RefreshSkillDamageByDiff(long troop_id,int soldiertype_parent,int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        if (m_isCastSkillAttacker)
        {
            for (int i = 0; i < DefendList.Count; i++)
            {
                CombatComponent com = DefendList[i].GetComponent<CombatComponent>();
                if (com.m_troopID == troop_id)
                {
                    if (com.m_boatType == BattleConfig.BoatType.k_Defend_Backup || com.isTroopSoldierTypeParent(soldiertype_parent))
                    {
                        int index = com.m_posIndex;
                        int pos = SkillTargetIndexs.IndexOf(index);
                        if (pos < 0)
                        {
                            SkillTargetIndexs.Add(index);
                            SkillTargetDamages.Add(damage);
                        }
                        else
                        {
                            SkillTargetDamages[pos] += damage;
                        }
                        return;
                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                CombatComponent com = AttackList[i].GetComponent<CombatComponent>();
                if (com.m_troopID == troop_id)
                {
                    if (com.m_boatType == BattleConfig.BoatType.k_Attack_Backup || com.isTroopSoldierTypeParent(soldiertype_parent))
                    {
                        int index = com.m_posIndex;
                        int pos = SkillTargetIndexs.IndexOf(index);
                        if (pos < 0)
                        {
                            SkillTargetIndexs.Add(index);
                            SkillTargetDamages.Add(damage);
                        }
                        else
                        {
                            SkillTargetDamages[pos] += damage;
                        }
                        return;
                    }
                }
            }
        }

        Debug.LogError("Mistake UpdateSkill");
        Debug.LogError(soldiertype_parent);
    }

    /// <summary>
    /// Adds skill damage to the first main boat on the target side whose troop id and exact soldier
    /// type match; backup boats are handled by RefreshSkillDamageReinforceByID.
    /// </summary>
    public void RefreshSkillDamageByID(long troop_id,int soldier_type, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        if (m_isCastSkillAttacker)
        {
            for (int i = 0; i < DefendList.Count; i++)
            {
                CombatComponent com = DefendList[i].GetComponent<CombatComponent>();
                if (com.m_boatType == BattleConfig.BoatType.k_Defend && com.m_troopID == troop_id && com.isTroopSoldierType(soldier_type))
                {
                    int index = com.m_posIndex;
                    int pos = SkillTargetIndexs.IndexOf(index);
                    if (pos < 0)
                    {
                        SkillTargetIndexs.Add(index);
                        SkillTargetDamages.Add(damage);
                    }
                    else
                    {
                        SkillTargetDamages[pos] += damage;
                    }
                    return;
                }
            }
            
        }
        else
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                CombatComponent com = AttackList[i].GetComponent<CombatComponent>();
                if (com.m_boatType == BattleConfig.BoatType.k_Attack && com.m_troopID == troop_id && com.isTroopSoldierType(soldier_type))
                {
                    int index = com.m_posIndex;
                    int pos = SkillTargetIndexs.IndexOf(index);
                    if (pos < 0)
                    {
                        SkillTargetIndexs.Add(index);
                        SkillTargetDamages.Add(damage);
                    }
                    else
                    {
                        SkillTargetDamages[pos] += damage;
                    }
                    return;
                }
            }
        }

        Debug.LogError("Mistake UpdateSkill");
    }

    /// <summary>
    /// Adds skill damage to the first backup boat with this troop id on the side opposite the
    /// caster.
    /// </summary>
    public void RefreshSkillDamageReinforceByID(long troop_id, int damage)
    {
        if (damage <= 0)
        {
            return;
        }

        if (m_isCastSkillAttacker)
        {
            for (int i = 0; i < DefendList.Count; i++)
            {
                CombatComponent com = DefendList[i].GetComponent<CombatComponent>();
                if (com.m_boatType == BattleConfig.BoatType.k_Defend_Backup && com.m_troopID == troop_id)
                {
                    int index = com.m_posIndex;
                    int pos = SkillTargetIndexs.IndexOf(index);
                    if (pos < 0)
                    {
                        SkillTargetIndexs.Add(index);
                        SkillTargetDamages.Add(damage);
                    }
                    else
                    {
                        SkillTargetDamages[pos] += damage;
                    }
                    return;
                }
            }

        }
        else
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                CombatComponent com = AttackList[i].GetComponent<CombatComponent>();
                if (com.m_boatType == BattleConfig.BoatType.k_Attack_Backup && com.m_troopID == troop_id)
                {
                    int index = com.m_posIndex;
                    int pos = SkillTargetIndexs.IndexOf(index);
                    if (pos < 0)
                    {
                        SkillTargetIndexs.Add(index);
                        SkillTargetDamages.Add(damage);
                    }
                    else
                    {
                        SkillTargetDamages[pos] += damage;
                    }
                    return;
                }
            }
        }

        Debug.LogError("Mistake UpdateSkill Reinforce");
    }

    /// <summary>
    /// Turns an id into a slot through TroopDict, adds the damage into the skill lists and logs
    /// every current entry.
    /// </summary>
    public void RefreshSkillDamage(int id, int damage)
    {
        if (damage <= 0)
        {
            return;
        }
        int index = BattleConfig.TroopDict[id];
        int slot = SkillTargetIndexs.IndexOf(index);
        if (slot < 0)
        {
            SkillTargetIndexs.Add(index);
            SkillTargetDamages.Add(damage);
        }
        else
        {
            SkillTargetDamages[slot] += damage;
        }
        for (int i = 0; i < SkillTargetIndexs.Count; i++)
        {
            Debug.Log("skill index:"+SkillTargetIndexs[i]);
            Debug.Log("skill damages:" + SkillTargetDamages[i]);
        }
    }

    /// <summary>
    /// Adds skill damage to an explicit slot and logs every current entry.
    /// </summary>
    public void RefreshSkillDamageByPos(int pos, int damage)
    {
        if (damage <= 0)
        {
            return;
        }
        int index = pos;
        int _pos = SkillTargetIndexs.IndexOf(index);
        if (_pos < 0)
        {
            SkillTargetIndexs.Add(index);
            SkillTargetDamages.Add(damage);
        }
        else
        {
            SkillTargetDamages[_pos] += damage;
        }

        for (int i = 0; i < SkillTargetIndexs.Count; i++)
        {
            Debug.Log("skill index:" + SkillTargetIndexs[i]);
            Debug.Log("skill damages:" + SkillTargetDamages[i]);
        }
    }

    /// <summary>
    /// Side 1 marks the attacker as the caster; any other value marks the defender. Emptying both
    /// skill lists here keeps damage from an earlier skill out of the new one.
    /// </summary>
    public void PrePareSkill(int side)
    {
        if(side==1)
        {
            m_isCastSkillAttacker = true;
        }
        else
        {
            m_isCastSkillAttacker = false;
        }
        SkillTargetIndexs.Clear();
        SkillTargetDamages.Clear();
    }

    /// <summary>
    /// Plays a skill on every boat of the troop. Time arrives in milliseconds and becomes seconds,
    /// so 2500 gives 2.5. The shield effect is sent to CastSkillShield and returns before the
    /// shared effect object is loaded. Every other skill instantiates a new SkillShowObj on each
    /// call.
    /// </summary>
    public void CastSkill(long troopid, int skillid, int time)
    {
        if (skillid == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_SHIELD_ON"))
        {
            CastSkillShield(troopid, time);
            return;
        }

        bool isPlayer = false; //标记是否播放过手掌动画
        bool isAttacker = false;
        float timef = time / 1000f;
        GameObject poslist = Instantiate(Resources.Load("_GameObject/Battle&Worldmap/SkillShowObj")) as GameObject;

        if (skillid == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DEFENCE_UP_HERO"))     //桑塔古白鹭骑士的被动技能
        {
            skillid = InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DEFENCE_UP");
            timef = 3.0f;
        }

        // Each matching boat gets the particle prefab in slot 0, and SkillPos ends up as the slot
        // of the last boat matched.
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                AttackList[i].GetComponent<SkillComponent>().InitSkill(0, timef, skillconfig.getSkillParticlePrefab(skillid, 0), this);
                isAttacker = true;
                SkillPos = AttackList[i].GetComponent<CombatComponent>().m_posIndex;

                if (AttackList[i].GetComponent<CombatComponent>().m_isMine && !isPlayer)
                {
                    isPlayer = true;
                    HeroIconMgr.getInstance().SetHeroHeadState(InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"));
                }
            }
        }

        // The defender loop runs second, so if the troop id shows up on both sides, isAttacker and
        // SkillPos end up reflecting the defender.
        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                DefendList[i].GetComponent<SkillComponent>().InitSkill(0, timef, skillconfig.getSkillParticlePrefab(skillid, 0), this);
                isAttacker = false;
                SkillPos = DefendList[i].GetComponent<CombatComponent>().m_posIndex;

                if (DefendList[i].GetComponent<CombatComponent>().m_isMine && !isPlayer)
                {
                    isPlayer = true;
                    HeroIconMgr.getInstance().SetHeroHeadState(InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"));
                }
            }
        }

        // The group effect uses the particle prefab in slot 1 and is placed by side and the
        // caster's slot.
        poslist.GetComponent<SkillComponent>().InitSkillGroup(1, timef, skillconfig.getSkillParticlePrefab(skillid, 1), this,isAttacker,SkillPos);
    }

    /// <summary>
    /// Starts a shield on every boat of the troop on either side, lasting time milliseconds
    /// converted to seconds.
    /// </summary>
    public void CastSkillShield(long troopid, int time)
    {
        bool isAttacker = false;
        float timef = time/1000f;

        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                AttackList[i].GetComponent<SkillComponent>().StartNewShield1(timef);
            }
        }

        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                DefendList[i].GetComponent<SkillComponent>().StartNewShield1(timef);
            }
        }
    }

    public void CreateDialog(long troopid, int heroid, int contentid)
    {
    }

    /// <summary>
    /// Shows a dialog on the first main, non-city boat of the chosen side whose DialogComponent
    /// currently allows one. isattacker 1 selects attackers and any other value selects defenders.
    /// Returns true when a dialog was shown and false otherwise.
    /// </summary>
    public bool CheckMainShowDialog(int isattacker, int heroparent, int contentid)
    {
        if (isattacker == 1)
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                if (AttackList[i].GetComponent<CombatComponent>().isMain() && !AttackList[i].GetComponent<CombatComponent>().isCity() && AttackList[i].GetComponent<DialogComponent>().IsShowDialog())
                {
                    AttackList[i].GetComponent<DialogComponent>().ShowDialog(heroparent, contentid);
                    return true;
                }
            }
        }
        else
        {
            for (int i = 0; i < DefendList.Count; i++)
            {
                if (DefendList[i].GetComponent<CombatComponent>().isMain() && !DefendList[i].GetComponent<CombatComponent>().isCity() && DefendList[i].GetComponent<DialogComponent>().IsShowDialog())
                {
                    DefendList[i].GetComponent<DialogComponent>().ShowDialog(heroparent, contentid);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only the gas bomb and the three-missile, three-bomb and thunder effects go past the first
    /// branch, each starting its own fog preset. Any other effect returns before SkillPos or any
    /// state changes.
    /// </summary>
    public void CastSkill(long troopid, int effect, int range, bool isactive)
    {
        if (effect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_GASBOMB"))
        {
            StartSkillFogIn(-3f, 7.25f, 150f, new Color(0x00 / 255f, 0x19 / 255f, 0x1c / 255f), 7.0f, 0.8f, 2.8f);
        }
        else if (effect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_3MISSILE") || effect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_3BOMB") || effect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_THUNDER"))
        {
            StartSkillFogIn(-3f, 8f, 150f, new Color(0x0c / 255f, 0x1c / 255f, 0x29 / 255f), 7.4f, 0.8f, 3.2f);
        }
        else
        {
            return;
        }

        bool isAttacker = false;
        // SkillPos is reset so that a troop found on neither side leaves slot 0. In that case
        // isAttacker stays false and the defender skill runner is used.
        SkillPos = 0;
        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                isAttacker = true;
                SkillPos = AttackList[i].GetComponent<CombatComponent>().m_posIndex;

                if (AttackList[i].GetComponent<CombatComponent>().m_isMine)
                {
                    HeroIconMgr.getInstance().SetHeroHeadState(InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"));
                }
                break;
            }
        }
        // The first matching attacker or defender sets the caster slot. As in the other overload,
        // the defender search runs last and wins if both sides match.
        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i].GetComponent<CombatComponent>().m_troopID == troopid)
            {
                isAttacker = false;
                SkillPos = DefendList[i].GetComponent<CombatComponent>().m_posIndex;

                if (DefendList[i].GetComponent<CombatComponent>().m_isMine)
                {
                    HeroIconMgr.getInstance().SetHeroHeadState(InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"));
                }
                break;
            }
        }

        bool hastarget = false;

        if (isAttacker)
        {
            if (range == InvokeLua.Instance.GetLuaConst("SA_BattleRange.RANGE_ENEMY_ALL"))
            {
                hastarget = m_atkSkill.StartAllTargetSonSkill(troopid, SkillPos, effect);
            }
            else
            {
                hastarget = m_atkSkill.StartTargetSonSkill(troopid, SkillPos, effect);
            }

            // When the skill found no target, ProceeSkillDamageLeft on the same runner still
            // handles the damage that has been queued.
            if (!hastarget)
            {
                m_atkSkill.ProceeSkillDamageLeft();
            }
        }
        else
        {
            if (range == InvokeLua.Instance.GetLuaConst("SA_BattleRange.RANGE_ENEMY_ALL"))
            {
                hastarget = m_defSkill.StartAllTargetSonSkill(troopid, SkillPos, effect);
            }
            else
            {
                hastarget = m_defSkill.StartTargetSonSkill(troopid, SkillPos, effect);
            }

            if (!hastarget)
            {
                m_defSkill.ProceeSkillDamageLeft();
            }
        }
    }

    /// <summary>
    /// Destroys every boat on both sides and empties both lists. The slot tables are not touched;
    /// Unity's overloaded null comparison reports destroyed transforms as null once destruction
    /// completes.
    /// </summary>
    public void destroyAllObj()
    {
        foreach (GameObject attacker in AttackList)
        {
            Destroy(attacker);
        }
        AttackList.Clear();

        foreach (GameObject defender in DefendList)
        {
            Destroy(defender);
        }
        DefendList.Clear();

    }

    /// <summary>
    /// Destroys only the attacker boats and empties AttackList.
    /// </summary>
    public void destroyAllAtkObj()
    {
        foreach (GameObject attacker in AttackList)
        {
            Destroy(attacker);
        }
        AttackList.Clear();
    }

    /// <summary>
    /// Destroys only the defender boats and empties DefendList.
    /// </summary>
    public void destroyAllDefObj()
    {
        foreach (GameObject defender in DefendList)
        {
            Destroy(defender);
        }
        DefendList.Clear();
    }

    /// <summary>
    /// Moves the camera one step per frame while a transition runs; the speed depends on frames,
    /// not on elapsed time. With changeFrame 20, the zoom event fires at about the fourth frame (t
    /// = 0.2) and the move ends at about the twentieth.
    /// </summary>
    void toTarget()
    {
        if (m_cameraState <= CameraState.Far)
            return;

        t = t + deltaT;

		// The zoom event is delayed until a fifth of the way through, and haszoomSon keeps it to
		// one firing per transition.
		if (t >= 0.2) {
			zoomSon ();
		}

        // At the end the camera snaps exactly to the target pose so rounding in the stepping
        // cannot leave it short. t is reset for the next transition.
        if (t >= 1.0f)
        {
            NormalCamera.rotation = m_CameraTo.rot;
            NormalCamera.position = m_CameraTo.pos;
            NormalCamera.GetComponent<Camera>().fieldOfView = m_CameraTo.fov;

            t = 0.0f;

            switch (m_cameraState)
            {
                case CameraState.NormalToNear:
                    m_cameraState = CameraState.Near;
                    // Skill runners start updating only after the camera has arrived, and the
                    // battle music starts at the same time.
                    m_atkSkill.SetNeedUpdate(true);
                    m_defSkill.SetNeedUpdate(true);
                    swf2D.is3DTo2DEnable = true;
                    SoundManager.PlayBattleBGM();
                    break;
                case CameraState.NearToNormal:
                    m_cameraState = CameraState.Normal;
                    m_atkSkill.SetNeedUpdate(false);
                    m_defSkill.SetNeedUpdate(false);
                    SoundManager.StopBattleBGM();
                    // Leaving the battle view removes all boats of this instance.
                    destroyAllObj();

                    // Finishes a destruction that SetNeedDestroy put off because a transition or
                    // battle view was active.
                    if (isNeedDespawn)
                    {
                        isNeedDespawn = false;
                        WorldMapMgr.getInstance().DestroyPoint(transform.parent.gameObject, false);
                    }
                    break;
		default:
			Debug.LogError ("Wrong m_cameraState");
			break;
            }
			
			// Re-arms the one-time zoom event for the next transition.
			haszoomSon = false;
            return;
        }

        Quaternion rot = Quaternion.Lerp(m_CameraFrom.rot, m_CameraTo.rot, t);
        Vector3 pos = Vector3.Lerp(m_CameraFrom.pos, m_CameraTo.pos, t);
        // Field of view is the start value plus the change scaled by t, which is a plain linear
        // blend; from 60 to 30 at t = 0.5 gives 60 + (-15) = 45.
        float fov = (m_CameraTo.fov - m_CameraFrom.fov) * t;

        NormalCamera.rotation = rot;
        NormalCamera.position = pos;
        NormalCamera.GetComponent<Camera>().fieldOfView = m_CameraFrom.fov + fov;
    }
	
	/// <summary>
	/// Entering the battle raises the event with zoom_out and leaving raises it with zoom_in. The
	/// guard flag is set even on the error branch, so a bad state logs only once per transition.
	/// </summary>
	void zoomSon()
	{
		if (haszoomSon) {
			return;
		}
		
		switch (m_cameraState)
		{
		case CameraState.NormalToNear:
			transObjects(zoomdir.zoom_out, zoomstate.start, t, deltaT);
			break;
		case CameraState.NearToNormal:
			transObjects(zoomdir.zoom_in, zoomstate.start, t, deltaT);
			break;
		default:
			Debug.LogError("Wrong m_cameraState");
			break;
		}
		
		haszoomSon = true;
	}
    /// <summary>
    /// True for any transition state, which are exactly the values after Far.
    /// </summary>
    public bool isZoom()
    {
        return m_cameraState > CameraState.Far;
    }
    #region ~~~~ pool ~~~~

    /// <summary>
    /// Pool reuse hook: it restores the camera reference and slot tables only when they are missing
    /// and resets per-battle flags and counters. Slot tables that already exist keep their entries.
    /// </summary>
    public void OnSpawn()
    {
        if (NormalCamera == null)
        {
            NormalCamera = WorldMapConfig.mainCamera;
        }

        if (AttackPosObj == null)
        {
            AttackPosObj = new Transform[AttackPos.Count];
        }
        if (DefendPosObj == null)
        {
            DefendPosObj = new Transform[DefendPos.Count];
        }

        m_totalMyHp = 0;
        m_totalAttackHp = 0;
        m_totalDefendHp = 0;

        m_attackHPPerOld = 0;
        m_defendHpPerOld = 0;

        t = 0.0f;

        m_isBoatHPShow = false;
        m_isCityHPShow = false;

        deltaT = 1.0f / changeFrame;

        initCamera();

        Common.SetObjectVisible(allPoints, false);
        isAllPointsVisible = false;

        m_readyToTransIn = false;

        isNeedDespawn = false;

        base_anim_control = null;
    }

    /// <summary>
    /// Pool return hook: it destroys all boats and clears the map manager's headquarters reference
    /// if that reference points to this instance.
    /// </summary>
    public void OnDespawn()
    {
        foreach (GameObject attacker in AttackList)
        {
            Destroy(attacker);
        }
        AttackList.Clear();

        foreach (GameObject defender in DefendList)
        {
            Destroy(defender);
        }
        DefendList.Clear();

        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }

    /// <summary>
    /// Does the same cleanup as OnDespawn when Unity destroys the component.
    /// </summary>
    public void OnDestroy()
    {
        foreach (GameObject attacker in AttackList)
        {
            Destroy(attacker);
        }
        AttackList.Clear();

        foreach (GameObject defender in DefendList)
        {
            Destroy(defender);
        }
        DefendList.Clear();

        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }

    /// <summary>
    /// Removes the map point at once only when the camera rests in Normal. In any other state it
    /// sets isNeedDespawn, and toTarget removes the point after a return to Normal finishes.
    /// </summary>
    public void SetNeedDestroy()
    {
        if (m_cameraState == BattleObjCreator.CameraState.Normal)
        {
            WorldMapMgr.getInstance().DestroyPoint(transform.parent.gameObject, false);
        }
        else
        {
            isNeedDespawn = true;
        }
    }

    #endregion

    #region ~~ 初始化舰船模型 ~~

    /// <summary>
    /// Fills the shared prefab table with 13 entries: indexes 0 to 11 are four boat kinds in three
    /// tiers, and index 12 holds the city boat. Each index is also the main slot a prefab's boats
    /// take in createMainBoat.
    /// </summary>
    public static void InitShipTypePrefabs()
    {
        ShipTypePrefabs = new GameObject[13];

        ShipTypePrefabs[0] = TerrainManager.getInstance().GetMapBattlePrefabByName("hovercraft_T1");
        ShipTypePrefabs[1] = TerrainManager.getInstance().GetMapBattlePrefabByName("destroyer_T1");
        ShipTypePrefabs[2] = TerrainManager.getInstance().GetMapBattlePrefabByName("gunboat_T1");
        ShipTypePrefabs[3] = TerrainManager.getInstance().GetMapBattlePrefabByName("submarine_T1");
        ShipTypePrefabs[4] = TerrainManager.getInstance().GetMapBattlePrefabByName("hovercraft_T2");
        ShipTypePrefabs[5] = TerrainManager.getInstance().GetMapBattlePrefabByName("destroyer_T2");
        ShipTypePrefabs[6] = TerrainManager.getInstance().GetMapBattlePrefabByName("gunboat_T2");
        ShipTypePrefabs[7] = TerrainManager.getInstance().GetMapBattlePrefabByName("submarine_T2");
        ShipTypePrefabs[8] = TerrainManager.getInstance().GetMapBattlePrefabByName("hovercraft_T3");
        ShipTypePrefabs[9] = TerrainManager.getInstance().GetMapBattlePrefabByName("destroyer_T3");
        ShipTypePrefabs[10] = TerrainManager.getInstance().GetMapBattlePrefabByName("gunboat_T3");
        ShipTypePrefabs[11] = TerrainManager.getInstance().GetMapBattlePrefabByName("submarine_T3");
        ShipTypePrefabs[12] = TerrainManager.getInstance().GetMapBattlePrefabByName("cityboat");
    }

    #endregion

#region~~~~~~surrender~~~~~~
	/// <summary>
	/// Creates one surrender object at the SurrenderPoint under the first child of Mesh. It does
	/// nothing if no prefab is set, an object already exists or the point is missing. Scale is
	/// copied from this object before the new one is parented under the point.
	/// </summary>
	public void ShowSurrender()
	{
		if (m_surrenderPrefab == null) {
			return;
		}
		
		if (m_surrenderObj != null) {
			return;
		}
        Transform pointSurrender = transform.FindChild("Mesh").GetChild(0).FindChild("SurrenderPoint");

		if (pointSurrender == null) {
            return;
		}
        
		m_surrenderObj = Instantiate(m_surrenderPrefab, pointSurrender.position, pointSurrender.rotation) as GameObject;
		m_surrenderObj.transform.localScale = transform.localScale;
		m_surrenderObj.transform.parent = pointSurrender;

		m_surrenderObj.GetComponent<Animator>().Play("neiku2_in");
	}
	
	/// <summary>
	/// Destroys the surrender object if there is one; Unity's null comparison then treats the
	/// reference as empty, so ShowSurrender can create a new one.
	/// </summary>
	public void HideSurrender()
	{
		if (m_surrenderObj == null) {
			return;
		}

		Destroy(m_surrenderObj);
	}
#endregion
    /// <summary>
    /// Returns the closest boat on the opposite side by comparing squared distances, which orders
    /// the same as real distances without a square root. It returns null when that side has no
    /// boats, and on a tie the earlier boat in the list wins.
    /// </summary>
    public GameObject FindNearestEnemy(bool isAttacker, GameObject mySelf)
    {
        GameObject nearest = null;
        float dis2min = float.MaxValue;
        float dis2 = 0f;
        Vector3 posSelf = mySelf.transform.position;

        if (isAttacker)
        {
            for (int i = 0; i < DefendList.Count; i++)
            {
                dis2 = (DefendList[i].transform.position - posSelf).sqrMagnitude;
                if (dis2 < dis2min)
                {
                    dis2min = dis2;
                    nearest = DefendList[i];
                }

            }
        }
        else
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                dis2 = (AttackList[i].transform.position - posSelf).sqrMagnitude;
                if (dis2 < dis2min)
                {
                    dis2min = dis2;
                    nearest = AttackList[i];
                }

            }
        }

        return nearest;
    }

    /// <summary>
    /// Pushes every other boat on both sides that is closer than 0.04 units to mySelf 0.01 units
    /// further away along the line between them; mySelf itself never moves. A boat at exactly the
    /// same position is not moved, because normalizing a zero vector in Unity gives a zero vector.
    /// </summary>
    public void CheckCollider(GameObject mySelf)
    {
        Vector3 pos = mySelf.transform.position;
        for (int i = 0; i < DefendList.Count; i++)
        {
            GameObject bar = DefendList[i];
            if (bar == mySelf)
            {
                continue;
            }

            Vector3 dis = bar.transform.position-pos;
            float m = dis.magnitude;
            if (m < 0.04f)
            {
                bar.transform.position = bar.transform.position + 0.01f * dis.normalized;
            }
            else
            {
                continue;
            }
        }
        for (int i = 0; i < AttackList.Count; i++)
        {
            GameObject bar = AttackList[i];
            if (bar == mySelf)
            {
                continue;
            }

            Vector3 dis = bar.transform.position - pos;
            float m = dis.magnitude;
            if (m < 0.04f)
            {
                bar.transform.position = bar.transform.position + 0.01f * dis.normalized;
            }
            else
            {
                continue;
            }
        }
    }

}
