/*
 * Equips one mother-ship part with its weapon instances and hands them their targets for each
 * volley. creatWeaponByType builds one pooled weapon per mount point of the part and links each
 * weapon back to this mount and the ship. Callers then queue targets with AddEquSkillTarget and
 * fire with StartAttack, which splits or duplicates the queue into the weapons; ClearTargets
 * empties everything before the next volley. Group and type values, compared with Lua constants,
 * pick the targeting rule and the shield behaviour, and Despawn returns the weapons to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class FVMotherShipWeapon : MainShipWeaponBase
{

	public FVMotherShipHandle m_handle;
	
	public Vector3[] m_curGroupPos;	// 当前队伍的位置
	public Vector3[] m_weaponCurPos;	// 武器们当前的位置

	public GameObject debugWeaponPrefab;	// 变形时 显示的武器的临时参考用的prefab
	
	public int[] m_targetBuffs;	// 针对每个target，buff
	public int[] m_selfBuffs;	// 自己的buff信息（分期间）

	/// <summary>
	/// Parallel lists: entry i of m_targets, m_tTroop, m_groupIndex and m_delHp together describe
	/// one queued target.
	/// </summary>
	public List<Vector3>   m_targets  = new List<Vector3>(); 
	public List<FVTroopGroupHandle> m_tTroop = new List<FVTroopGroupHandle>();
	public List<int> m_groupIndex = new List<int>();
	public List<long> m_delHp = new List<long>();

	public int m_atkIndex;	// 武器 激光射击 交替使用的index

	enum Enum_Caregory       // 关键值
	{
		EQT_Emma_Att_O_1 = 25, //芙芙开局炮击
	}
	private int m_category;  //类型

	float rdW = 0.05f;
	float rdH = 0.05f;

	public void OnSpawn(object sender, System.EventArgs e){
		m_atkIndex = 0;	// 重置
	}
	
	public void OnDespawn(object sender, System.EventArgs e){			
		if(m_weapon == null){
			Debug.LogError("m_weapon is null obj name: " + name);
			return;
		}

		Despawn();
	}
	
	// 由于fvmothershipweapon 需要重组一些状态 过于复杂。因此 相关的delete操作分离出来，不走Despawn监听方法
	public void Despawn(){
		// Each non-null weapon goes back to the pool and its slot is nulled, so a second call
		// leaves already returned weapons alone.
		int com = m_weapon.Length;
		for(int i=0; i<com; i++){
			FVMothershipWeaponBase weapon = m_weapon[i];
			
			if(weapon != null){
				PoolManager.Despawn(weapon.gameObject);
				m_weapon[i] = null;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void creatWeaponByType(MainShipEquData equData){
		
		m_category = equData.index;       
		m_group = equData.group;
		m_type = equData.type;
		
		Vector3[] partPos = GetWeaponPos((MSEquipPart)equData.part);
		int com = partPos.Length;
 		
		m_curGroupPos = partPos;
		m_weaponCurPos = new Vector3[com];

		// A slot stays null when the instance has no FVMothershipWeaponBase, which is why later
		// loops test for null.
		m_weapon = new FVMothershipWeaponBase[com];
		
		for(int i=0; i<com; i++){
			GameObject temp = FVBattleConfig.GetMainShipWeapon(equData);
	
			temp.transform.parent = transform;
			temp.transform.localPosition = partPos[i];
			
			temp.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	   		float s = 1f;
			temp.transform.localScale = new Vector3(s,s,s);
			
			FVMothershipWeaponBase weapon = temp.GetComponent<FVMothershipWeaponBase>();
			if(weapon != null){
				weapon.m_motherShip = m_handle;
				weapon.m_shipWeapon = this;
				
				weapon.Init(i);

				weapon.SetIsFull(equData.isFull);

				m_weapon[i] = weapon;
			}
		}
	}
	
	public void CreatWeapon(MainShipEquData equData){
		creatWeaponByType(equData);
	}
	
	// 是不是武器是攻击在中间。全局攻击。 即直接点在整个舰队中点。类似底盘的 连弩
	public bool IsWeaponAtkTroopCenter(){
        Debug.Log("IsWeaponAtkTroopCenter  m_group :" + m_group);
        Debug.Log("IsWeaponAtkTroopCenter  GetLuaConst SA_EquRace.God :" + InvokeLua.Instance.GetLuaConst("SA_EquRace.God"));
        Debug.Log("IsWeaponAtkTroopCenter  m_type :" + m_type);
        Debug.Log("IsWeaponAtkTroopCenter  GetLuaConst SA_EquGroup.Control :" + InvokeLua.Instance.GetLuaConst("SA_EquGroup.Control"));

        // True for God with Control or Machine with Attack. StartAttack then gives every target to
        // the first two weapons instead of splitting them.
        if ((m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.God") && m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Control")) || (m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.Machine") && m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Attack"))){
			return true;
		}
		return false;
	}
	
	// 投射武器 替代的
	public bool IsWeaponAttackAndMoreTarget(){
		if((Enum_Caregory)m_category == Enum_Caregory.EQT_Emma_Att_O_1){
			return true;
		}
		return false;
	}
	
	// 特殊 神匣的攻击逻辑
	public bool IsWeaponGodAttack(){
		if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.God") && m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Attack")){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Targets accumulate until ClearTarget. The buff arrays are kept by reference, not copied, and
	/// the last call's arrays replace earlier ones.
	/// </summary>
	public void AddEquSkillTarget(Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int[] targetBuffs, int[] selfBuffs, int groupIndex){
		Debug.Log("aa");
		m_targets.Add(target);
		m_delHp.Add(delHp);		// 每次消耗的血量
		m_tTroop.Add(targetTroop);
		m_groupIndex.Add(groupIndex);
		m_targetBuffs = targetBuffs;
		m_selfBuffs = selfBuffs;
	}
	
	public void StartAttack(){
		int com = m_weapon.Length;
		for(int i=0; i<com; i++){
			// World position of each mount point is this mount's position plus the local offset,
			// ignoring rotation and scale. It is refreshed even when the early return below skips
			// the volley.
			m_weaponCurPos[i] = transform.position + m_curGroupPos[i];
		}
		
		if(m_targets.Count < 1 || com < 1){
			return;
		}
		
		// Targets are split between weapons 0 and 1 only when there is more than one weapon and
		// more than one target and the weapon is neither a centre nor a multi-target kind.
		// Otherwise every target goes to the first two weapons.
		if(com > 1 && m_targets.Count > 1 && !IsWeaponAtkTroopCenter() && !IsWeaponAttackAndMoreTarget()){
			DistributeTarget();
		}else{
			SetWeaponTarget();
		}
		
		for(int i=0; i<com; i++){
			if(m_weapon[i] != null){
				m_weapon[i].PlayAttack();
			}
		}
		
		// m_atkIndex alternates 0, 1, 0 with each volley.
		m_atkIndex++;
		m_atkIndex %= 2;
	}

	// 分配设置 几个目标的方法
	public void DistributeTarget(){
		int count = m_targets.Count;
		
		float[] disAngle = new float[count];
		
		for(int i=0; i<count; i++){
			// Angle in the ground plane between weapon 0's line to the target and weapon 0's line
			// to this mount's centre.
			disAngle[i] = GetAngleByTowLine(m_targets[i], m_weapon[0].transform.position, transform.position, m_weapon[0].transform.position);
		}
		
		// Each pass marks the largest remaining angle with -1, so count/2 targets are marked:
		// angles 30, 120, 90, 10 become 30, -1, -1, 10. Marked targets go to weapon 0 and the rest
		// to weapon 1, so with 3 targets weapon 0 gets one and weapon 1 gets two. Weapons past
		// index 1 get none.
		for(int i=0; i<(count/2); i++){
			int dis = 0;
			for(int j=1; j<count; j++){
				if(disAngle[dis] < disAngle[j]){
					dis = j;
				}
			}
			disAngle[dis] = -1f;
		}
		
		for(int i=0; i<count; i++){
			if(disAngle[i] > 0){
				m_weapon[1].AddShootTarget(m_targets[i], m_delHp[i], m_tTroop[i], m_targetBuffs, m_selfBuffs, m_groupIndex[i]);
			}else{
				m_weapon[0].AddShootTarget(m_targets[i], m_delHp[i], m_tTroop[i], m_targetBuffs, m_selfBuffs, m_groupIndex[i]);
			}
		}
	}
	
	public float GetAngleByTowLine(Vector3 pa, Vector3 pb, Vector3 pc, Vector3 pd){
		pa = new Vector3(pa.x, 0f, pa.z);
		pb = new Vector3(pb.x, 0f, pb.z);
		pc = new Vector3(pc.x, 0f, pc.z);
		pd = new Vector3(pd.x, 0f, pd.z);
		return Vector3.Angle((pa - pb), (pc - pd)); 
	}
	
	public void SetWeaponTarget(){
		int count = m_targets.Count;
		int len = m_weapon.Length;

		// Unlike the split, both weapons receive every target. Because AddShootTarget appends, the
		// weapons' lists keep growing until ClearTargets runs.
		for(int i=0; i<count; i++){
			if(m_weapon[0] != null){
				m_weapon[0].AddShootTarget(m_targets[i], m_delHp[i], m_tTroop[i], m_targetBuffs, m_selfBuffs, m_groupIndex[i]);
			}
			
			if(len > 1 && m_weapon[1] != null){
				m_weapon[1].AddShootTarget(m_targets[i], m_delHp[i], m_tTroop[i], m_targetBuffs, m_selfBuffs, m_groupIndex[i]);
			}
		}
	}

	
	public void ClearTargets(){
		ClearTarget();
		for(int i=0; i<m_weapon.Length; i++){
			if(m_weapon[i] != null){
				m_weapon[i].ClearTarget();	
			}
		}
	}
	
	public void ClearTarget(){
		m_targets.Clear();
		
		m_delHp.Clear();
		m_tTroop.Clear();
		m_groupIndex.Clear();
		
		// Zeroing in place also clears the same arrays held by the weapons and by the caller,
		// since AddEquSkillTarget and AddShootTarget keep references.
		for(int i=0; i<m_targetBuffs.Length; i++){
			m_targetBuffs[i] = 0;
		}
		
		for(int i=0; i<m_selfBuffs.Length; i++){
			m_selfBuffs[i] = 0;
		}
	}
	
	public void SetEquShieldShow(){
		// For a Defend mount, the shield plays only while the troop is not yet marked as protected
		// by the matching race; SetEquShieldMiss ends it only while it is.
		if(m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Defend")){
			if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.Human") && !m_handle.m_troopHandle.m_isBeProtectByMan){
				for(int i=0; i<m_weapon.Length; i++){
					m_weapon[i].PlayAttack();
				}
			}else if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.God") && !m_handle.m_troopHandle.m_isBeProtectByGod){
				for(int i=0; i<m_weapon.Length; i++){
					m_weapon[i].PlayAttack();	// 盾的 播放销毁，这个实际让 盾操作时的，激光关闭
				}
			}
		}
	}
	
	public void SetEquShieldMiss(){
		if(m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Defend")){
			if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.Human") && m_handle.m_troopHandle.m_isBeProtectByMan){
				for(int i=0; i<m_weapon.Length; i++){
					m_weapon[i].EndAttack();
				}
			}else if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.God") && m_handle.m_troopHandle.m_isBeProtectByGod){
				for(int i=0; i<m_weapon.Length; i++){
					m_weapon[i].EndAttack();	// 盾的 播放销毁，这个实际让 盾操作时的，激光关闭
				}
			}
		}
	}
}
