/*
 * Builds a second set of weapon instances for an equip part, marked temporary and left inactive.
 * Their m_shipWeapon is the real mount held in m_curShipWeapon, not this object. The position
 * array built here replaces the real mount's, so weapons reading positions through either mount
 * see these instances. Targets queue and fire as on the real mount, except that SetWeaponTarget
 * gives each of the first two weapons its own copy of the queue instead of appending to it.
 * OnDespawn returns its weapons to the pool itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FVMotherShipWeaponTemp : MainShipWeaponBase
{

	public FVMotherShipHandle m_handle;

	public FVMotherShipWeapon m_curShipWeapon;
	public Vector3[] m_weaponCurPos;	// 武器们当前的位置

	public GameObject debugWeaponPrefab;	// 变形时 显示的武器的临时参考用的prefab
	
	// 对同一个点进行重复的数据记录 目前只有 waveControl使用到
	public int[] m_targetBuffs;	// 针对每个target，buff
	public int[] m_selfBuffs;	// 自己的buff信息（分期间）
	
	public List<Vector3>   m_targets  = new List<Vector3>(); 
	public List<FVTroopGroupHandle> m_tTroop = new List<FVTroopGroupHandle>();
	public List<int> m_groupIndex = new List<int>();
	public List<long> m_delHp = new List<long>();
	
	// 激光技能 声明
	public int m_atkIndex;	// 武器 激光射击 交替使用的index

	enum Enum_Caregory       // 关键值
	{
		EQT_Emma_Att_O_1 = 25, //芙芙开局炮击
	}
	private int m_category;  //类型

	float rdW = 0.05f;
	float rdH = 0.05f;
	
	// Use this for initialization
	public void Awake () {
		// Awake copies the real mount's partPos and position array, so m_curShipWeapon must be
		// assigned before this object wakes.
		partPos = m_curShipWeapon.partPos;
		m_weaponCurPos = m_curShipWeapon.m_weaponCurPos;
	}

	public void OnSpawn(object sender, System.EventArgs e){
		m_atkIndex = 0;	// 重置
	}
	
	// 这个和CreatWeapon的区分“Temp”。两个方法各取所需。
	public void OnDespawn(object sender, System.EventArgs e){
		if(m_weapon == null){
			Debug.LogError("temp m_weapon is null obj name: " + name);
			return;
		}

		int com = m_weapon.Length;
		for(int i=0; i<com; i++){
			if(m_weapon[i] != null){
				PoolManager.Despawn(m_weapon[i].gameObject);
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
		
		// Sized to the larger of the two mounts' weapon counts so the real mount's weapons can
		// still index it after the swap: 2 temporary and 3 real weapons give length 3, with slot 2
		// left at zero.
		m_weaponCurPos = new Vector3[Mathf.Max(com, m_curShipWeapon.m_weaponCurPos.Length)];
		
		m_weapon = new FVMothershipWeaponBase[com];
		
		for(int i=0; i<com; i++){
			GameObject temp = FVBattleConfig.GetMainShipWeapon(equData);
			
			temp.transform.parent = transform;
			temp.transform.localPosition = partPos[i];
			
			temp.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

			// Read after parenting and placing, so this is the mount point's world position at
			// creation; StartAttack here never refreshes it.
			m_weaponCurPos[i] = temp.transform.position;

	   		float s = 1f;
			temp.transform.localScale = new Vector3(s,s,s);
			
			FVMothershipWeaponBase weapon = temp.GetComponent<FVMothershipWeaponBase>();
			if(weapon != null){
				weapon.m_motherShip = m_handle;
				
				weapon.m_shipWeapon = m_curShipWeapon;
				// This array is shared with the real mount, so the real mount's positions are
				// replaced by these temporary ones; it keeps room for all of the real mount's
				// weapons.
				weapon.m_shipWeapon.m_weaponCurPos = m_weaponCurPos;
				
				weapon.Init(i);
			
				m_weapon[i] = weapon;
				// The weapon's OnSpawn sets m_isTemp back to false, so the flag lasts only until
				// that instance is spawned again.
				weapon.m_isTemp = true;
			}
			
			temp.SetActive(false);
		}
	}
	
	public void CreatWeapon(MainShipEquData equData){
		// Goes through the base class CreatWeapon, not straight to creatWeaponByType as the real
		// mount does.
		base.CreatWeapon(equData);
	}
	
	// 是不是武器是攻击在中间。全局攻击。 即直接点在整个舰队中点。类似底盘的 连弩
	public bool IsWeaponAtkTroopCenter(){
		// && binds tighter than ||, so this groups the same way as on the real mount: God with
		// Control, or Machine with Attack.
		if(m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.God") && m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Control") || (m_group == InvokeLua.Instance.GetLuaConst("SA_EquRace.Machine") && m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Attack"))){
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
	
	/// <summary>
	/// Queued targets accumulate until ClearTarget, and the buff arrays are stored by reference.
	/// </summary>
	public void AddEquSkillTarget(Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int[] targetBuffs, int[] selfBuffs, int groupIndex){
		m_targets.Add(target);
		m_delHp.Add(delHp);		// 每次消耗的血量
		m_tTroop.Add(targetTroop);
		m_groupIndex.Add(groupIndex);
		m_targetBuffs = targetBuffs;
		m_selfBuffs = selfBuffs;
	}
	
	public void StartAttack(){
		// Positions are not refreshed here, unlike the real mount; they come from
		// creatWeaponByType.
		int com = m_weapon.Length;
		if(m_targets.Count < 1 || com < 1){
			return;
		}
		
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
		
		// m_atkIndex alternates 0 and 1 per volley.
		m_atkIndex++;
		m_atkIndex %= 2;
	}

	// 分配设置 几个目标的方法
	public void DistributeTarget(){
		int count = m_targets.Count;
		
		float[] disAngle = new float[count];
		
		for(int i=0; i<count; i++){
			disAngle[i] = GetAngleByTowLine(m_targets[i], m_weapon[0].transform.position, transform.position, m_weapon[0].transform.position);
		}
		
		// Same split as the real mount: the count/2 targets with the widest angle from weapon 0's
		// line to the centre go to weapon 0, and the rest go to weapon 1. With 5 targets, weapon 0
		// gets 2 and weapon 1 gets 3.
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
		// Angle is taken in the ground plane and ranges from 0 to 180 degrees whichever way it
		// turns.
		return Vector3.Angle((pa - pb), (pc - pd)); 
	}
	
	public void SetWeaponTarget(){
		int count = m_targets.Count;

		// The lists are copied, so a later ClearTarget on this mount or on a weapon does not
		// empty the others.
		if(m_weapon[0] != null){
			m_weapon[0].m_targets = new List<Vector3>(m_targets);		// 注意   temp是在外面不断变化的，此时如果直接的等号赋值，那可能后面temp会因为清掉记录而引起错误
			m_weapon[0].m_tTroop = new List<FVTroopGroupHandle>(m_tTroop);
			m_weapon[0].m_delHp = new List<long>(m_delHp);
			m_weapon[0].m_groupIndex = new List<int>(m_groupIndex);
			// The buff arrays are still shared by reference, so ClearTarget here zeroes the
			// weapons' buffs too.
			m_weapon[0].m_targetBuffs = m_targetBuffs;
			m_weapon[0].m_selfBuffs = m_selfBuffs;
		}
		
		if(m_weapon.Length > 1 && m_weapon[1] != null){
			m_weapon[1].m_targets = new List<Vector3>(m_targets);		// 注意   temp是在外面不断变化的，此时如果直接的等号赋值，那可能后面temp会因为清掉记录而引起错误
			m_weapon[1].m_tTroop = new List<FVTroopGroupHandle>(m_tTroop);
			m_weapon[1].m_delHp = new List<long>(m_delHp);
			m_weapon[1].m_groupIndex = new List<int>(m_groupIndex);
			m_weapon[1].m_targetBuffs = m_targetBuffs;
			m_weapon[1].m_selfBuffs = m_selfBuffs;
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
		
		// Zeroing in place reaches every weapon and caller that holds these arrays.
		for(int i=0; i<m_targetBuffs.Length; i++){
			m_targetBuffs[i] = 0;
		}
		
		for(int i=0; i<m_selfBuffs.Length; i++){
			m_selfBuffs[i] = 0;
		}
	}
	
	public void SetEquShieldShow(){
		if(m_type == InvokeLua.Instance.GetLuaConst("SA_EquGroup.Defend")){
			// Shields play only while the troop lacks protection from the matching race, and
			// SetEquShieldMiss ends them only while the troop has it.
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
