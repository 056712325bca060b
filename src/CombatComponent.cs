/*
 * Holds a battle unit's hit points and how it reacts to hits: damage drains a correction pool
 * first, shields block it, and hurt, fire and idle animations play on request. Each frame Update
 * copies the shield state from SkillComponent and, once hit points reach zero, removes the unit
 * from the creator's lists and destroys it. It also caps how many miss effects bullets may show on
 * it at once, and answers queries about its type, rank position and soldier types.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatComponent : MonoBehaviour {
	public int m_hp;
	public int m_maxHp;

	public int m_boatType;
	public int m_posIndex;//rank pos
	public BattleObjCreator shipCreator;

	public GameObject m_hurtPoint;
	public Animator m_anim;
	public boat_anims m_animWithEvent=null;
	public bool m_isDestroyed;

	public long m_troopID;
	public List<int> m_soldierTypes;
	public string m_name;
	public bool m_isMine;

	/// <summary>
	/// Extra hit points spent before m_hp; InitHP resets the pool to zero.
	/// </summary>
	public int m_correctionHp=0;
	
	SkillComponent m_skill=null;

	private bool m_isMonster=false;
	
	
	
	public bool m_isShield=false;
	
	public Object m_destroyPrefab=null;
	
	
	void Awake () {
		// With a cap of 4, CheckCanPlayMissP allows a new miss effect while the count is 4 or
		// less, so at most five run together.
		m_missPCount =4;
		m_missPNow = 0;
		
		m_isDestroyed = false;
		m_skill=GetComponent<SkillComponent>();
	}
	
	public void InitHP(int hp, int maxhp)
	{
		m_hp = hp;
		m_maxHp = maxhp;
		m_correctionHp = 0;
	}
	
	public void SetCorrectionHP(int hp)
	{
		m_correctionHp = hp;
	}

	void Update () {

		m_isShield=m_skill.needUpdateShield;
		if (m_hp <= 0 && !m_isDestroyed) {
			preDestroy();
			SoundManager.PlayRandom2DSound("sfx_bat_ship_sink", false, 3, this.transform.position);
		}
		if (m_isDestroyed) {
			updateSink();
		}
	}

	public void addHp(int hp, bool needPlayHurt = true)
	{
		// Only negative values change anything: the unit must be alive, a main camera must exist,
		// and a shield blocks the whole amount.
		if (!isAlive() || !Camera.main)
		return;
		if (m_isShield) {
			Vector3 v3 = Camera.main.WorldToScreenPoint(m_hurtPoint.transform.position);
			int pos_x = GameUtils.TransTo2DFlashX((int)v3.x);
			int pos_y = GameUtils.TransTo2DFlashY((int)v3.y);
			return;
		}

		if (hp < 0) {
			Vector3 v3 = Camera.main.WorldToScreenPoint(m_hurtPoint.transform.position);
			int pos_x = GameUtils.TransTo2DFlashX((int)v3.x);
			int pos_y = GameUtils.TransTo2DFlashY((int)v3.y);
			if (needPlayHurt)
				playHurt();
		} else {
			return;
		}
		// The correction pool absorbs first: with 30 in the pool, a hit of -20 leaves 10 and m_hp
		// unchanged; with 10 in the pool, a hit of -25 empties it and takes 15 from m_hp.
		if (m_correctionHp > 0) {
			if (m_correctionHp >= Mathf.Abs(hp)) {
				m_correctionHp += hp;
			} else {
				m_hp += m_correctionHp + hp;
				m_correctionHp = 0;
			}
		} else {
			if (m_correctionHp != 0) {
				Debug.LogError("mistake correction hp");
			}
			m_hp += hp;
		}
		// The clamp keeps m_hp at 1 or more, so damage through addHp never kills and only setDead
		// drops it to 0; m_hp 5 hit by -20 ends at 1.
		m_hp = Mathf.Clamp(m_hp, 1, m_maxHp);
	}
	
	public void setDead() {
		if (!isAlive())
		return;
		m_hp = 0;
	}

	int m_missPCount;
	int m_missPNow;
	public bool CheckCanPlayMissP()
	{
		if (m_missPNow <= m_missPCount)
		return true;
		return false;
	}
	public void AddMissP()
	{
		m_missPNow++;
	}
	public void DecMissP()
	{
		m_missPNow--;
	}

	public void playShoot() {
		if (m_anim != null) {
			m_anim.Play("Fire");
		}
	}
	
	public void playHurt() {
		// Hurt shows only while MoveComponent's m_state is 1, and the event-driven animator is
		// preferred over the plain one.
		if(GetComponent<MoveComponent>().m_state!=1)
		return;
		if (m_animWithEvent != null) {
		m_animWithEvent.SwitchAnim("Hurt");
		} else if (m_anim != null) {
			m_anim.Play("Hurt");
		}

	}

	public void playIdle() {
		if (m_anim != null) {
			m_anim.Play("Idle");
		}
	}
	
	public void playSink() {
		if (m_anim != null) {
			m_anim.Play("Idle");
		}
		// Needs a ShootBase on the same object, so the unit's unresolved damage is handled as it
		// sinks.
		GetComponent<ShootBase>().ProcessLeftDamage();
	}
	

	void updateSink() {
		this.transform.Translate(new Vector3(0f, -0.005f, 0f), Space.World);
	}
	
	
	void preDestroy() {
		if (m_isDestroyed)
		return;
			playSink();
		m_isDestroyed = true;
		// Boat types 1 and 3 also lower the creator's main attack or defend count; types 2 and 4
		// are only removed from their list.
		switch (m_boatType) {
		case 1:
			shipCreator.MainAttackCount--;
			shipCreator.AttackList.Remove(gameObject);
			break;
		case 2:
			shipCreator.AttackList.Remove(gameObject);
			break;
		case 3:
			shipCreator.MainDefendCount--;
			shipCreator.DefendList.Remove(gameObject);
			break;
		case 4:
			shipCreator.DefendList.Remove(gameObject);
			break;
		}
		GetComponent<MoveComponent>().StopMove();
		if (m_destroyPrefab!=null) {
			GameObject c = Instantiate(m_destroyPrefab, this.transform.position, this.transform.rotation) as GameObject;
		
		}
		Destroy(gameObject);
	}
	
	public bool isAlive() {
		return m_hp > 0;
	}
	public bool isCity() {
		// A city is a type 3 unit in the last defend position.
		if (m_boatType == 3 && m_posIndex == shipCreator.DefendPos.Count - 1)
		return true;
		else
		return false;
	}
	public bool isDestroyer() {
		return isTroopSoldierTypeParent(4003000);
	}
	public bool isMain() {
		if (m_boatType == 3 || m_boatType == 1)
		return true;
		else
		return false;
	}
	public bool isTroopSoldierType(int soldiertype) {
		for (int i = 0; i < m_soldierTypes.Count; ++i) {
			if (soldiertype == m_soldierTypes[i])
			return true;
		}
		return false;
	}
	public bool isTroopSoldierTypeParent(int p_soldiertype) {
		// Compares by thousands: 12345 / 1000 = 12, so it matches any soldier type from 12000 to
		// 12999.
		int parenttype = p_soldiertype / 1000;
		for (int i = 0; i < m_soldierTypes.Count; ++i) {
			if (parenttype == m_soldierTypes[i] / 1000)
			return true;
		}
		return false;
	}

	void sinkRandomRotate() {
		Vector3 rotation = transform.eulerAngles;
		float rotateX = rotation.x + Random.Range(-20f, 20f);
		float rotateY = rotation.y + Random.Range(-10f, 10f);
		float rotateZ = rotation.z + Random.Range(-30f, 30f);
		transform.eulerAngles = new Vector3(rotateX, rotateY, rotateZ);
	}
	
	//shield update & disable
	public void shieldAttacked(){
	m_skill.ShieldAttacked();
	}
	
	//get position in rank//0-4
	public int GetRealPos(int pos) {
		// Positions 0 and 12 are shifted by the first soldier type's TroopDict value mod 4; a
		// value of 6 turns 0 into 2 and 12 into 14.
		if (pos == 0 || pos == 12)
			return BattleConfig.TroopDict[m_soldierTypes[0]] % 4 + pos;
		else
			return pos;
	}

	public bool isMonster()
	{
		return m_isMonster;
	}
	public void setIsMonster(bool b)
	{
		m_isMonster = b;
	}
	
}
