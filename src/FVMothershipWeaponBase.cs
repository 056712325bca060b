/*
 * Base for one pooled mother-ship weapon instance. It keeps the targets its mount hands it, an
 * optional hidden child object toggled by SetMove, and the attack flag, and leaves the attack
 * visuals to subclasses through virtual hooks. Awake subscribes to the pool events and builds the
 * default buff arrays, then calls InitOnAwake last so subclasses find these ready. Spawn and
 * despawn both clear the flag and hide the child.
 */
using UnityEngine;
using System.Collections.Generic;

// 子弹壳
public class FVMothershipWeaponBase : MonoBehaviour {
	public PoolObject m_pool;
	
	public FVMotherShipHandle m_motherShip;
	public FVMotherShipWeapon m_shipWeapon;
	
	public int m_id;	// 炮台的set id
	
	private bool m_isFull;

	public bool m_isTemp;	// 用来区分 武器基类 是不是来自于 变形 武器的 临时
	
	public MSEquipPart ePart = MSEquipPart.Front;
	
	public int[] m_targetBuffs;	// 针对每个target，buff
	public int[] m_selfBuffs;	// 自己的buff信息（分期间）
	
	public virtual ShieldType shieldType{
		get{
			return ShieldType.None;
		}
	}
	
	public virtual MissileType missileType{
		get{
			return MissileType.None;
		}
	}
	
	public List<Vector3>   m_targets  = new List<Vector3>(); 
	public List<FVTroopGroupHandle> m_tTroop = new List<FVTroopGroupHandle>();
	public List<int> m_groupIndex = new List<int>();
	public List<long> m_delHp = new List<long>();

	public GameObject m_moveObjPrefab;	// 底盘的太阳底座实例来源
	public GameObject m_moveObj;
	public string m_playAttackSound;	// 这个武器 播放时使用的 声音
	public string m_explodeSound;	// burst时   的 声音
	public bool m_isAttack;
	public EquRace m_equRace;

	// Use this for initialization
	public void Awake () {
		m_pool.Spawned += OnSpawn;
		m_pool.Despawned += OnDespawn;
		
		m_id = 0;

		// Default sizes are 8 and 2. AddShootTarget replaces these with the caller's arrays, and
		// after that they are shared.
		m_targetBuffs = new int[8];
		m_selfBuffs = new int[2];

		if(m_moveObjPrefab != null){
			m_moveObj = Instantiate(m_moveObjPrefab) as GameObject;
			m_moveObj.transform.parent = transform;
			m_moveObj.transform.localPosition = Vector3.zero;
			
			m_moveObj.SetActive(false);
		}
		
		// 子类初始化
		InitOnAwake();
	}
	
	// 子类初始化
	public virtual void InitOnAwake(){
	}

	/// <summary>
	/// Plaies the attack.
	/// </summary>
	public virtual void PlayAttack(){
	}

	public virtual void PlayAttackDebug(){
	}

	/// <summary>
	/// Ends the attack.
	/// </summary>
	public virtual void EndAttack(){
		m_isAttack = false;
	}
	
	public virtual void EndAttackDebug(){
		m_isAttack = false;
	}

	public virtual void OnSpawn(object sender, System.EventArgs e){
		m_id = 0;
		m_isTemp = false;
		if(m_moveObj != null){
			m_moveObj.SetActive(false);
		}
		
		m_isAttack = false;
	}
	
	public virtual void OnDespawn(object sender, System.EventArgs e){
		if(m_moveObj != null){
			m_moveObj.SetActive(false);
		}

		// EndAttack is virtual, so a subclass's teardown runs on despawn. The flag is cleared
		// again afterwards, so it ends false whatever an override does.
		EndAttack();

		m_isAttack = false;
	}
	
	public virtual void Init(int id){
		m_id = id;
	}
	
	public bool IsFull{
		get{ return m_isFull; }
	}

	public void SetIsFull(bool isFull){
		m_isFull = isFull;
	}
	
	public virtual void SetMove(bool isMove){
		if(m_moveObj != null){
			m_moveObj.SetActive(isMove);
		}
	}
	
	// 设置 技能攻击点 及其 技能信息
	public void AddShootTarget(Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int[] targetBuffs, int[] selfBuffs, int groupIndex=-1){
		// Appends one entry to each of the four parallel lists, so index i across them is one
		// target. groupIndex defaults to -1 when not given.
		m_targets.Add(target);
		m_delHp.Add(delHp);		// 每次消耗的血量
		m_tTroop.Add(targetTroop);
		m_groupIndex.Add(groupIndex);
		
		m_targetBuffs = targetBuffs;
		m_selfBuffs = selfBuffs;
	}
	
	public virtual void ClearTarget(){
		m_targets.Clear();
		m_delHp.Clear();
		m_tTroop.Clear();
		m_groupIndex.Clear();
		
		// Zeroes in place, which also clears the same arrays held by the mount and by other
		// weapons.
		for(int i=0; i<m_targetBuffs.Length; i++){
			m_targetBuffs[i] = 0;
		}
		
		for(int i=0; i<m_selfBuffs.Length; i++){
			m_selfBuffs[i] = 0;
		}
	}
	
	public virtual void SetShieldObjEulerAngles(Vector3 eulerAngles){
	}
	
	public virtual void SetShieldObjRotation(Quaternion rotation){
	}

	void Update () {
	}
}
