/*
 * Drives ship skill attacks in battle. SkillShootMissiles builds fixed pools of shooter slots in
 * Awake from the BattleObjCreator on m_base: three SkillShootAllTargetSon and nine
 * SkillShootTargetSon. Each start call takes the first slot whose m_troopid is 0. A
 * SkillShootTargetSon slot reads the creator's parallel SkillTargetIndexs and SkillTargetDamages
 * lists, resolves them to enemy ships by m_posIndex, and fires three timed volleys of pooled
 * torpedoes, missiles or shells from its Update, which runs only after SetNeedUpdate has been
 * called. SkillShootThunder is a pooled effect that strikes enemy ships row by row from a fixed
 * position table over its sustain time. The attacker side targets DefendList and the defender side
 * targets AttackList.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillShootMissiles : MonoBehaviour {
	public bool isAttacker = false;
	public GameObject m_base = null;
	/// <summary>
	/// Resolved from m_base in Awake, so m_base must be assigned before the object wakes.
	/// </summary>
	private	BattleObjCreator shipCreator;
	private SkillShootAllTargetSon[] m_allTargetSon;
	private int m_allTargetSonCount;
	private SkillShootTargetSon[] m_targetSon;
	private int m_targetSonCount;
	/// <summary>
	/// Gates Update: until SetNeedUpdate is called, the nine ship slots are never advanced and
	/// their volleys never fire.
	/// </summary>
	private bool m_needUpdate;
	public Transform missilePoint = null;
	public Transform thunderPoint = null;
	
	void Awake() {
		shipCreator = m_base.GetComponent<BattleObjCreator>();
		// The pool sizes must be set before the Init calls below, which allocate arrays of these
		// lengths.
		m_allTargetSonCount = 3;
		m_targetSonCount = 9;
		m_needUpdate = false;
		InitAllTargetSon(shipCreator,isAttacker);
		InitTargetSon(shipCreator,isAttacker);
	}
	
	//给飞机用的
	private void InitAllTargetSon(BattleObjCreator boc,bool isattacker) {
		m_allTargetSon = new SkillShootAllTargetSon[m_allTargetSonCount];
		for(int i = 0;i<m_allTargetSonCount;i++) {
			m_allTargetSon[i] = new SkillShootAllTargetSon();
			m_allTargetSon[i].Init(boc,isattacker,this.transform);
		}
	}
	public void HideAllTargetSonSkill() {
		for(int i = 0;i<m_allTargetSonCount;i++) {
			m_allTargetSon[i].CheckHideSkillObj();
		}
	}
	/// <summary>
	/// Turns on per-frame slot updates; passing false also makes every all-target slot hide its
	/// skill object.
	/// </summary>
	public void SetNeedUpdate(bool b) {
		m_needUpdate = true;
		//如果隐藏，停止播放一切
		if(!b) {
			HideAllTargetSonSkill();
		}
	}
	/// <summary>
	/// Starts the first idle slot (m_troopid 0) and returns true. When all three slots are busy,
	/// nothing is started and false is returned. Example: with slots 0 and 1 busy, slot 2 is
	/// started.
	/// </summary>
	public bool StartAllTargetSonSkill(long troopid,int trooppos,int skilleffect) {
		for(int i = 0;i<m_allTargetSonCount;i++) {
			if(m_allTargetSon[i].m_troopid == 0) {
				m_allTargetSon[i].InitShoot(troopid,trooppos,skilleffect,thunderPoint);
				return true;
			}
		}
		return false;
	}
	//给大船用的
	private void InitTargetSon(BattleObjCreator boc,bool isattacker) {
		m_targetSon = new SkillShootTargetSon[m_targetSonCount];
		for(int i = 0;i<m_targetSonCount;i++) {
			m_targetSon[i] = new SkillShootTargetSon();
			m_targetSon[i].Init(boc,isattacker,this.transform,missilePoint);
		}
	}
	private void UpdateTargetSon() {
		for(int i = 0;i<m_targetSonCount;i++) {
			m_targetSon[i].Update();
		}
	}
	/// <summary>
	/// Same slot search over the nine ship slots. For the three-missile effect the chosen slot
	/// hands off to a spawned launcher and stays idle, so the next call can pick the same slot
	/// again.
	/// </summary>
	public bool StartTargetSonSkill(long troopid,int trooppos,int skilleffect) {
		for(int i = 0;i<m_targetSonCount;i++) {
			if(m_targetSon[i].m_troopid == 0) {
				m_targetSon[i].InitShoot(troopid,trooppos,skilleffect);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Applies skill damage straight to enemy ships, with no projectile. For each entry i in
	/// SkillTargetIndexs, every enemy whose m_posIndex equals it loses SkillTargetDamages[i], so
	/// both lists must match in length and order. Example: indexes [2,5] with damages [30,40] take
	/// 30 from the ship at position 2 and 40 from the one at position 5. A position with no ship is
	/// skipped.
	/// </summary>
	public void ProceeSkillDamageLeft() {
		if(isAttacker) {
			//扣血
			for(int i = 0;i<shipCreator.SkillTargetIndexs.Count;i++) {
				for(int k = 0;k<shipCreator.DefendList.Count;k++) {
					var go = shipCreator.DefendList[k].GetComponent<CombatComponent>();
					if(go.m_posIndex == shipCreator.SkillTargetIndexs[i]) {
						go.addHp(-shipCreator.SkillTargetDamages[i],true);
					}
				}
			}
		} else {
			//扣血
			for(int i = 0;i<shipCreator.SkillTargetIndexs.Count;i++) {
				for(int k = 0;k<shipCreator.AttackList.Count;k++) {
					var go = shipCreator.AttackList[k].GetComponent<CombatComponent>();
					if(go.m_posIndex == shipCreator.SkillTargetIndexs[i]) {
						go.addHp(-shipCreator.SkillTargetDamages[i],true);
					}
				}
			}
		}
	}
	void Update() {
		if(m_needUpdate) {
			UpdateTargetSon();
		}
	}
}
/// <summary>
/// One reusable shooter slot for the big ship. It is idle while state is 1 and firing while state
/// is 0. After shootCount volleys it marks itself free again by resetting m_troopid to 0.
/// </summary>
public class SkillShootTargetSon {
	/// <summary>
	/// Delay before each volley, indexed by m_shootNum. It is measured from the previous volley,
	/// because m_t is reset after every shot.
	/// </summary>
	private float[] m_intervals;
	private float m_interval;
	private float m_t;                 		//射击计时
	private bool m_canShoot;
	private int state;
	private int shootCount;
	public int m_shootNum;
	private bool isinit;
	public bool isAttacker;
	private	BattleObjCreator shipCreator;
	public List<GameObject> m_targets;		//目标
	public List<int> m_targetPos;
	public List<int> m_targetDamages;		//目标所受伤害
	public List<int> m_shootNumWithDamage;		//这些加起来要等于目标的数（每个敌人受到伤害时，发射的数量）
	public List<int> m_shootCountWithDamage;		//总共发射多少
	public List<int> m_shootDamagePerShoot;		//每次发射受到的伤害
	private int m_singleTargetShot;		//第二种技能，每次多几发
	public int m_skilleffect;	//各种效果
	public long m_troopid;	//防止复用
	public int m_trooppos;
	public Transform parentTransform;
	public Transform missileShootPoint;
	//炸弹用
	private float[] m_skillshellspeed;
	private float[] m_skillshellVSpeed;
	private float[] m_skillshellscale;
	private float[] m_skillshellxoff;
	/// <summary>
	/// Shared by every slot: created once by the first Init and used as the parent of all bomb
	/// shells.
	/// </summary>
	private static GameObject allSkillShell = null;
	/// <summary>
	/// Must run before any other call. It leaves the slot idle (state 1, m_troopid 0) and fixes
	/// shootCount at 3.
	/// </summary>
	public void Init(BattleObjCreator boc,bool isattacker,Transform parent,Transform missileshootpoint) {
		m_targets = new List<GameObject>();
		m_targetDamages = new List<int>();
		m_shootNumWithDamage = new List<int>();
		m_shootCountWithDamage = new List<int>();
		m_shootDamagePerShoot = new List<int>();
		m_targetPos = new List<int>();
		m_interval = 0;
		m_t = 0;
		state = 1;//不存在，等待
		shootCount = 3;
		isinit = false;
		m_canShoot = true;
		shipCreator = boc;
		isAttacker = isattacker;
		m_troopid = 0;
		parentTransform = parent;
		missileShootPoint = missileshootpoint;		//导弹的位置
		SetParam();
		if(allSkillShell == null) {
			allSkillShell = new GameObject("AllSkillShell");
		}
	}
	public void SetParam() {
		m_intervals = new float[3];
		m_intervals[0] = 0f;
		m_intervals[1] = 0.5f;
		m_intervals[2] = 1f;
		m_skillshellspeed = new float[3];
		m_skillshellspeed[0] = 1;
		m_skillshellspeed[1] = 1.2f;
		m_skillshellspeed[2] = 2f;
		m_skillshellVSpeed = new float[3];
		m_skillshellVSpeed[0] = 0.4f;
		m_skillshellVSpeed[1] = 1f;
		m_skillshellVSpeed[2] = 0.5f;
		m_skillshellscale = new float[3];
		m_skillshellscale[0] = 4;
		m_skillshellscale[1] = 5;
		m_skillshellscale[2] = 5;
		m_skillshellxoff = new float[3];
		m_skillshellxoff[0] = 1f;
		m_skillshellxoff[1] = 0;
		m_skillshellxoff[2] = -1f;
	}
	public void	Update() {
		UpdateShoot();
	}
	void UpdateShoot() {		//控制导弹如何发射，等待
		if(state == 1) {			//没有在发射状态
			return;
		}
		if (state == 0) {			//发射状态
			Debug.Log("update single");
			m_t += Time.deltaTime;
			// Volleys follow m_intervals. The first fires on the first frame with a positive
			// deltaTime, the second 0.5 s later, and the third 1 s after that, about 1.5 s in all.
			if(m_t>m_intervals[m_shootNum]){					//可以发射了
				ShootAllTarget();
				m_shootNum ++;
				m_t = 0;
			}
			// Checked after the increment, so m_intervals and the shell tables are only read at
			// indexes 0 to 2. Finishing frees the slot for StartTargetSonSkill.
			if(m_shootNum >= shootCount) {
				m_troopid = 0;
				state = 1;//射击结束
			}
		}
	}
	void StopShoot() {
		m_t = 0;
	}
	/// <summary>
	/// Spawns one volley's projectiles at a target according to m_skilleffect. The effect constants
	/// are read from Lua on each call, and an effect matching none of the three branches spawns
	/// nothing.
	/// </summary>
	public void ShootTarget(GameObject targetobj,int damage) {
		if(targetobj == null) {
			Debug.LogError("Skill Shoot All Mistake");
			return;
		}
		Transform cp = targetobj.transform;
		if(m_skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_GASBOMB")) {		//技能鱼雷
			GameObject clonemissile = PoolManager.Spawn("skilltorpedo",false);
			clonemissile.transform.parent = parentTransform;
			clonemissile.GetComponent<SkillTorpedos>().Init(GameUtils.GetVector3AssinHeight(parentTransform.position,-0.1f),
				cp,1.5f,damage);
			// The m_singleTargetShot extra torpedoes carry 0 damage. SkillTorpedos.Init then aims
			// each of them at a random point near the target instead of its centre.
			for(int i = 0; i < m_singleTargetShot; i++) {
				clonemissile = PoolManager.Spawn("skilltorpedo",false);
				clonemissile.transform.parent = parentTransform;
				clonemissile.GetComponent<SkillTorpedos>().Init(GameUtils.GetVector3AssinHeight(parentTransform.position,-0.1f),
				cp,1.5f,0);
			}
		} else if(m_skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_3MISSILE")) {		//技能导弹
			GameObject clonemissile = PoolManager.Spawn("skillmissileold",false);
			clonemissile.transform.parent = parentTransform;
			clonemissile.GetComponent<SkillMissileOld>().Init(parentTransform.position,cp,2,damage);
			for(int i = 0; i < m_singleTargetShot; i++) {
				clonemissile = PoolManager.Spawn("skillmissileold",false);
				clonemissile.transform.parent = parentTransform;
				clonemissile.GetComponent<SkillMissileOld>().Init(parentTransform.position,cp,2,0);
			}
		} else if(m_skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_3BOMB")) {			//炸弹
			GameObject coneshell = PoolManager.Spawn("skillshell",false);
			coneshell.transform.rotation = parentTransform.rotation;
			coneshell.transform.parent = allSkillShell.transform;
			// Only the first shell of the three gets the full target and damage lists, and the
			// boolean passed to its Init is true only for it. Later shells use the other rows of
			// the shell tables.
			if(m_shootNum == 0) {
				// Cleared first because the shell comes from the pool and may still hold an
				// earlier burst's targets.
				coneshell.GetComponent<SkillShells>().m_targets.Clear();
				coneshell.GetComponent<SkillShells>().m_damages.Clear();
				for(int i = 0;i<shipCreator.SkillTargetIndexs.Count;i++) {
					if(GetBoatByPos(shipCreator.SkillTargetIndexs[i],isAttacker) != null) {
						Transform temp = GetBoatByPos(shipCreator.SkillTargetIndexs[i],isAttacker).transform;
						coneshell.GetComponent<SkillShells>().m_targets.Add(temp);
						coneshell.GetComponent<SkillShells>().m_damages.Add(shipCreator.SkillTargetDamages[i]);
					}
				}
			}
			coneshell.GetComponent<SkillShells>().Init(parentTransform.position,cp,m_skillshellspeed[m_shootNum],damage,m_skillshellVSpeed[m_shootNum],m_skillshellscale[m_shootNum],m_skillshellxoff[m_shootNum],m_shootNum == 0 ? true : false,isAttacker);
		}
	}
	/// <summary>
	/// For the three-missile effect, spawns one pooled SkillMissilePoint launcher at
	/// missileShootPoint and gives it every resolvable target with its damage. It then returns true
	/// so InitShoot returns early, which leaves the slot idle with m_troopid 0.
	/// </summary>
	private bool CheckInitNewSkill(int skilleffect) {
        if (skilleffect == InvokeLua.Instance.GetLuaConst("SA_SkillEffect.EFFECT_DAMAGE_3MISSILE"))
        {
            // 3导
			{
			GameObject LTissile3 = PoolManager.Spawn("SkillMissilePoint",false);
			LTissile3.GetComponent<SkillMissilePre>().Init(missileShootPoint,shipCreator,isAttacker);
				for(int i = 0;i<shipCreator.SkillTargetIndexs.Count;i++) {
					if(GetBoatByPos(shipCreator.SkillTargetIndexs[i],isAttacker) != null) {
						Transform temp = GetBoatByPos(shipCreator.SkillTargetIndexs[i],isAttacker).transform;
						LTissile3.GetComponent<SkillMissilePre>().m_target.Add(temp);
						LTissile3.GetComponent<SkillMissilePre>().m_damage.Add(shipCreator.SkillTargetDamages[i]);
					}
				}
			}
            return true;
        }
        else
            return false;
	}
	/// <summary>
	/// Prepares a three-volley shot. It resolves the creator's current target positions to ships
	/// and drops positions with no ship, so m_targets and the parallel per-target lists stay equal
	/// in length.
	/// </summary>
	public void InitShoot(long troopid,int trooppos,int skilleffect) {
		if(CheckInitNewSkill(skilleffect)) {
			return;
		}
		state = 0;//执行射击
		m_troopid = troopid;
		m_trooppos = trooppos;
		m_skilleffect = skilleffect;
		m_shootNum = 0;
		m_targetPos.Clear();
		m_targets.Clear();
		m_targetDamages.Clear();
		m_shootNumWithDamage.Clear();
		m_shootDamagePerShoot.Clear();
		m_singleTargetShot = 1;			//默认射击数
		m_shootCountWithDamage = new List<int>();
		for(int i = 0;i<shipCreator.SkillTargetIndexs.Count;i+=1) {
			GameObject temp = GetBoatByPos(shipCreator.SkillTargetIndexs[i],isAttacker);
			if(temp!= null) {
				m_targets.Add(temp);
				m_targetPos.Add(shipCreator.SkillTargetIndexs[i]);
				m_targetDamages.Add(0);
				m_shootNumWithDamage.Add(0);
				// Random.Range with int bounds excludes the upper bound, so each target gets 1 or
				// 2 shots while shootCount is 3.
				m_shootCountWithDamage.Add(Random.Range(1,shootCount));
				m_shootDamagePerShoot.Add(0);
			}
		}
		InitDamage();
	}
	/// <summary>
	/// Returns the first enemy ship at the given m_posIndex, searching DefendList for the attacker
	/// and AttackList otherwise. Returns null when no ship matches.
	/// </summary>
	private GameObject GetBoatByPos(int pos,bool isattacker) {
		if(isattacker) {
			for(int i = 0;i<shipCreator.DefendList.Count;i++) {
				if(shipCreator.DefendList[i].GetComponent<CombatComponent>().m_posIndex == pos) {
					return shipCreator.DefendList[i];
				}
			}
		} else {
			for(int i = 0;i<shipCreator.AttackList.Count;i++) {
				if(shipCreator.AttackList[i].GetComponent<CombatComponent>().m_posIndex == pos) {
					return shipCreator.AttackList[i];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Splits each target's damage over its shot count using integer division, raising a zero
	/// result to 1. Example: 10 damage over 2 shots gives 5 per shot, and 1 damage over 2 shots
	/// gives 0, raised to 1. A target whose position is missing, or whose damage is not positive,
	/// gets 0 for both values.
	/// </summary>
	private void InitDamage() {		//计算伤害
		int posindex;
        int damageWithPerShoot; // 每发子弹的伤害
        for (int i = 0; i < m_targets.Count; i++)
        {
            // IndexOf returns the first match, so a repeated position always takes the damage of
            // its first entry.
            posindex = shipCreator.SkillTargetIndexs.IndexOf(m_targetPos[i]);
            if (posindex >= 0 && shipCreator.SkillTargetDamages[posindex] > 0)
            {
                m_targetDamages[i] += shipCreator.SkillTargetDamages[posindex];
                damageWithPerShoot = m_targetDamages[i] / m_shootCountWithDamage[i];
                if (damageWithPerShoot <= 0)
                    damageWithPerShoot = 1;
                m_shootDamagePerShoot[i] += damageWithPerShoot;
            }
            else
            {
                m_targetDamages[i] = 0;
                m_shootDamagePerShoot[i] = 0;
            }
        }
	}
	/// <summary>
	/// Fires each volley at m_targets[0] only, passing 0 damage. Returns without firing when no
	/// target was resolved.
	/// </summary>
	private void ShootAllTarget() {
		if(m_targets == null || m_targets.Count <= 0) {
			return;
		}
		for(int i = 0;i<1;i++) {
			ShootTarget(m_targets[0],0);		//都对着第一个
			return;
		}
	}
}
/// <summary>
/// Pooled thunder effect. StartThunder attaches it to a point and plays the particle. UpdateThunder
/// then runs one strike per entry of m_damageTime until m_sustainTime passes, and finally despawns
/// the object.
/// </summary>
public class SkillShootThunder : MonoBehaviour {
	private float m_t;
	private int m_state;
	private bool m_isEnable;
	public bool isAttacker;
	private BattleObjCreator shipCreator;
	public GameObject m_thunderPrefab;
	GameObject m_thunder;
	
	public List<Transform> m_target;		//目标
	public List<int> m_damage;
	public SkillShootAllTargetSon m_parentShoot;
	/// <summary>
	/// Strike times in seconds from the start, checked in order. Each entry's index also selects a
	/// row of the three-row position table, so at most three entries can be used.
	/// </summary>
	public float[] m_damageTime;
	private int m_DTIndex;
	public float m_sustainTime;			//持续时间
	public void OnSpawn(object sender, System.EventArgs e) {
		
	}
	/// <summary>
	/// Tells the owning slot that this effect is gone when the pool despawns the object.
	/// </summary>
	public void OnDespawn(object sender,System.EventArgs e) {
		if(m_parentShoot != null) {
			m_parentShoot.OnDespawn();
		}
	}
	private void ProcessDamage() {
		for(int i = 0;i<m_target.Count;i++) {
			if(m_target[i] != null && m_target[i].GetComponent<CombatComponent>() != null) {
				m_target[i].GetComponent<CombatComponent>().addHp(-m_damage[i],true);
			}
		}
	}
	void Awake() {
		m_t = 0;
		m_state = 0;
		CreateAllParticle();
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
		m_isEnable = false;
		InitThunderPosIndex();
	}
	/// <summary>
	/// Row k lists the m_posIndex values hit by the k-th strike; the defender table is the attacker
	/// table with rows 0 and 2 swapped. Both are static and filled once, by the first instance to
	/// wake.
	/// </summary>
	private static int[][] thunderPosIndexAtk = null;		//炮击位置数据
	private static int[][] thunderPosIndexDef = null;		//炮击位置数据
	private void InitThunderPosIndex() {
		if(thunderPosIndexAtk == null) {
			thunderPosIndexAtk = new int[3][];
			thunderPosIndexAtk[0] = new int[4]{4,6,8,10};
			thunderPosIndexAtk[1] = new int[4]{0,1,2,3};
			thunderPosIndexAtk[2] = new int[4]{5,7,9,11};
		}
		if(thunderPosIndexDef == null) {
			thunderPosIndexDef = new int[3][];
			thunderPosIndexDef[0] = new int[4]{5,7,9,11};
			thunderPosIndexDef[1] = new int[4]{0,1,2,3};
			thunderPosIndexDef[2] = new int[4]{4,6,8,10};
		}
	}
	/// <summary>
	/// Must be called after Awake. It resets the timers and strike index, so a pooled instance can
	/// be started again.
	/// </summary>
	public void StartThunder(Transform thunderpoint,bool isattacker,SkillShootAllTargetSon parentShoot,BattleObjCreator creator) {
		m_parentShoot = parentShoot;
		transform.position = thunderpoint.position;
		transform.rotation = thunderpoint.rotation;
		transform.parent = thunderpoint;
		m_DTIndex = 0;
		m_t = 0;
		m_isEnable = true;
		m_thunder.particleSystem.Play();
		isAttacker = isattacker;
		shipCreator = creator;
	}
	private void UpdateThunder() {
		if(!m_isEnable) {
			return;
		}
		m_t += Time.deltaTime;
		if(m_t > m_sustainTime) {
			// Despawn is requested with a 2-second delay. m_isEnable is cleared at once, so no
			// strikes run during that delay.
			PoolManager.Despawn(gameObject,2);
			m_isEnable = false;
			m_thunder.particleSystem.Stop();
			return;			//结束
		}
		// Runs at most one strike per frame: if two strike times pass in the same frame, the
		// second fires on the next frame.
		if(m_DTIndex < m_damageTime.Length && m_t > m_damageTime[m_DTIndex]) {
			ThunderShootBall(m_DTIndex);
			m_DTIndex ++;
		}
	}
	/// <summary>
	/// Calls SkillBallLighting.Init on each enemy ship whose position is in the given row. It
	/// passes a random value from 0 to 0.5, then 0.6, then that ship's damage from m_target, or 0
	/// if the ship is not listed.
	/// </summary>
	private void ThunderShootBall(int index) {		//击到某一位置
		if(isAttacker) {
			for(int i = 0;i<shipCreator.DefendList.Count;i++) {
				var go = shipCreator.DefendList[i].GetComponent<CombatComponent>();
				if(CheckPosIndex(index,go.m_posIndex)) {
					int hurt = GetDamageHurt(shipCreator.DefendList[i].transform);
					shipCreator.DefendList[i].GetComponent<SkillBallLighting>().Init(Random.Range(0,0.5f),0.6f,hurt);
				}
			}
		} else {
			for(int i = 0;i<shipCreator.AttackList.Count;i++) {
				var go = shipCreator.AttackList[i].GetComponent<CombatComponent>();
				if(CheckPosIndex(index,go.m_posIndex)) {
					int hurt = GetDamageHurt(shipCreator.AttackList[i].transform);
					shipCreator.AttackList[i].GetComponent<SkillBallLighting>().Init(Random.Range(0,0.5f),0.6f,hurt);
				}
			}
		}
	}
	/// <summary>
	/// Linear search of m_target; m_damage must be parallel to it.
	/// </summary>
	private int GetDamageHurt(Transform target) {
		for(int i = 0;i<m_target.Count;i++) {
			if(target == m_target[i]) {
				return m_damage[i];
			}
		}
		return 0;
	}
	/// <summary>
	/// isAttacker picks the table. The index must be 0 to 2.
	/// </summary>
	private bool CheckPosIndex(int index,int pos) {
		int[] checkedArray = thunderPosIndexDef[index];
		if(isAttacker) {
			checkedArray = thunderPosIndexAtk[index];
		}
		for(int i = 0;i<checkedArray.Length;i++) {
			if(pos == checkedArray[i]) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// m_thunderPrefab must be set before Awake. The particle is created stopped and parented here,
	/// so it moves with this object.
	/// </summary>
	private void CreateAllParticle() {
		m_thunder = Instantiate(m_thunderPrefab) as GameObject;
		m_thunder.particleSystem.Stop();
		m_thunder.transform.parent = transform;
	}
	void Update() {
		UpdateThunder();
	}
}
