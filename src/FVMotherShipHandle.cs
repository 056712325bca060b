/*
 * Coordinates one mother ship. It holds references to its combat, skill, shooting, movement,
 * weapon and display components, and resets them when the object pool spawns or despawns the ship.
 * It turns battle-report data into buff effects, damage-over-time ticks, miss markers and floating
 * damage or repair numbers. Update only refreshes those displays; in passive mode the owner calls
 * SelfUpdate, which first steps the combat, skill, shoot and idle components. Damage and repair
 * numbers are batched: hits within MIN_TIME_INTERVAL of the last popup are summed and shown
 * together, at the latest when the popup timer reaches MAX_TIME_INTERVAL.
 */
using UnityEngine;
using System;

public class FVMotherShipHandle : FVHandleBase {
	public FVMotherShipShootBase			m_shoot;
	public FVMotherShipSkillBase			m_skill;

    public FVMotherShipCombatComponent      m_combat;
    public FVMotherShipIdle                 m_idle;			//待机动作
    public FVMotherShipSetShadowPos			m_shadowPos;    //阴影跟随设置
    public FVMotherShipMoveComponent        m_move;         //运输船移动
    public FVTroopGroupHandle               m_troopHandle;
    public FVMotherShipRecoil               m_recoil;
	public FVRelicsDefendShoot 				m_relicsShoot;
	public FVWorldBossDefendShoot			m_worldBossShoot;
    //船上装备武器分装到不同的节点下
    public FVMotherShipWeapon m_weapon;
    public FVMotherShipWeaponTemp m_weaponTemp;

    public ChapterMonsterBase   m_monsterControl;

    public LodMotherShip m_lod;

    public int m_msID;
	
	//技能释放时显示的技能图标，动画
	public MapUIShipSkillActive skillInfoAnim;


	public FVRelicsDefendHandle m_relicsHandle;
	public FVWorldBossDefendHandle m_worldBossHandle;

	//军团战城池防守使用
	public FVCityTowerDefendHandle m_cityTowerHandle;

	/// <summary>
	/// MISSTIME is the delay in seconds before a pending miss marker is shown; the two interval
	/// values bound the batching of floating numbers.
	/// </summary>
	public float MISSTIME=1.5f;
	public float MAX_TIME_INTERVAL=1f;
	public float MIN_TIME_INTERVAL=0.1f;

	public int pos;			//客户端标记二维数组坐标里
	//船的爆炸部件
	public GameObject m_deadParticle;
	public bool isDefend;			//是否是防守者
	public bool isDizziness;		//是否眩晕
	bool isBeLockAttack;			//是否被封锁攻击
	bool isBeLockSkill;				//是否被封锁技能
	public bool isMonster = false;
	public GameObject[] showBuffs;		
	/// <summary>
	/// Indexed by buff ID, with 1 meaning active. showBuffs holds the effect object for the same
	/// index, so both arrays must cover every ID used. SetCurBuffs stores the caller's array
	/// itself, so later changes to that array show up here.
	/// </summary>
	public int[] curBuffs;						//当前显示的BUFF状态
	public long[] bValues;				//战报中的BUFF值
	public int fireTime;
	public long fireHp;
	public int contDamageTime;
	public long contDamageHp;
	public float m_interval = 0f;
	public float m_missShowTime;
	public bool isNeedShowMiss;			//是否需要显示MISS
	public bool isShowMiss;				//是否已经显示了，防止重影
	/// <summary>
	/// Pending totals waiting to be shown; ClearTargets discards them through ResetRoundInfo.
	/// </summary>
	public long m_delAllHp;					//本轮技能减少的血量
	public float m_showHpTimeInterval;	//显示血量的时间间隔
	public long m_addAllHp;					//本轮技能增加的修理HP
	public float m_showAddHpTimeInterval;	//修理量的时间间隔

	public bool m_isNeedHide;

	private void Awake()
	{
		// The spawn and despawn handlers reset this ship each time the pool reuses it.
		m_pool.Spawned += new EventHandler(OnSpawn);
		m_pool.Despawned += new EventHandler(OnDespawn);
	}

	public override void OnSpawn (object sender, EventArgs e)
	{

		pos = 0;
		m_troopHandle = null;
		m_msID = 0;
		ClearTargets();
		ResetIsBeLock();
		isShowMiss =false;
		isNeedShowMiss = false;
		fireTime = 0;
		fireHp = 0;
		contDamageTime = 0;
		contDamageHp = 0;
		m_missShowTime = MISSTIME;
		m_showHpTimeInterval = 0;
		m_showAddHpTimeInterval = 0;
		// The skill banner is created lazily under the canvas root. OnDespawn destroys it, so each
		// spawn makes a new one.
		if (skillInfoAnim == null)
		{
			var obj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapUIShipSkillActive")) as GameObject;
			skillInfoAnim = obj.GetComponent<MapUIShipSkillActive>();
			skillInfoAnim.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
		}
		
		// Movement and combat are reinitialised only when a shadow component is present.
		if( m_shadowPos != null )
		{
			m_shadowPos.SetShadowVisible(true);
		    m_move.Init();
            m_combat.Init();
		}
		if (m_monsterControl != null)
		{
            m_monsterControl.SetMonsterAttack();
		}
        m_isNeedHide = false;
	}
	
	public override void OnDespawn (object sender, EventArgs e)
	{
		base.OnDespawn (sender, e);
		ClearTargets();
		// Restores visibility and the Default layer so the pooled object starts in a known state
		// on its next spawn.
		Common.SetObjectVisible(transform, true);
		if( m_shadowPos != null )
		{
			m_shadowPos.SetShadowDefault();
		}
		Common.SetObjectLayer(gameObject, "Default");
		DestroyBuffs();
		fireTime = 0;
		fireHp = 0;
		contDamageTime = 0;
		contDamageHp = 0;
		isShowMiss = false;
		isNeedShowMiss = false;
		m_showHpTimeInterval = 0;
		m_showAddHpTimeInterval = 0;
		if (skillInfoAnim != null)
		{
			Destroy(skillInfoAnim.gameObject);
			skillInfoAnim = null;
		}
		if (m_monsterControl != null)
		{
			m_monsterControl.ResetState();
		}
	}
	
	public void OnDestroy()
	{
		DestroyBuffs();

		if (skillInfoAnim != null) {
			PoolManager.Despawn(skillInfoAnim.gameObject);
			skillInfoAnim = null;
		}
	}

	public void DestroyBuffs()
	{
		// curBuffs is cleared only at indices that had an effect object, and it must be at least
		// as long as showBuffs.
		for(int i = 0; i < showBuffs.Length; i ++)
		{
			if(showBuffs[i] != null)
			{
				Destroy(showBuffs[i]);
				showBuffs[i] = null;
				curBuffs[i] = 0;
			}
		}
	}

	private void Update()
	{
		UpdateBuffsShow();
        UpdateMissShow();
		UpdateSkillHpAnimShow();
		UpdateAddHpAnimShow();
	}
	
	/// <summary>
	/// Entry point in passive mode: steps the child components before the displays, whereas Update
	/// only refreshes the displays.
	/// </summary>
	public void SelfUpdate()
	{
		UpdateAllComponent();

		UpdateBuffsShow();
        UpdateMissShow();
		UpdateSkillHpAnimShow();
		UpdateAddHpAnimShow();
	}

	public override void UpdateAllComponent ()
	{
		if (m_combat != null)
		{
			m_combat.SelfUpdate();
		}
		if( m_skill != null )
		{
			m_skill.SelfUpdate();
		}
		if( m_shoot != null )
		{
			m_shoot.SelfUpdate();
		}
		if( m_idle != null )
		{
			m_idle.SelfUpdate();
		}
	}
	
	public void UpdateBuffsShow(){
        if (m_troopHandle != null && !m_troopHandle.m_isShow)
        {
            return;
        }
		// Burn (buff 0) and continuous damage (buff 4) share one timer, so both tick together
		// every 0.5 s. While the troop is hidden, the timer is frozen.
		if ((fireTime > 0) || (contDamageTime > 0)) {
			m_interval -= Time.deltaTime;
			if (fireTime > 0 && m_interval < 0) {
				--fireTime;
				ShowSkillHpInfo (fireHp);
			}
			if(contDamageTime > 0 && m_interval < 0){
				--contDamageTime;
				ShowSkillHpInfo (contDamageHp);
			}
			if(m_interval < 0){
				m_interval = 0.5f;
			}
		}
	}

    public void UpdateMissShow()
    {
        // Once a miss is flagged, a marker is requested after MISSTIME. ShowSkillHpInfo(0) shows
        // the pending damage instead if any has accumulated.
        if (m_missShowTime > 0 && isNeedShowMiss)
        {
            m_missShowTime -= Time.deltaTime;
            if (m_missShowTime < 0)
            {
                isNeedShowMiss = false;
                ShowSkillHpInfo(0);
                m_missShowTime = MISSTIME;
            }
        }
    }

	public void UpdateAddHpAnimShow()
	{
		// The repair popup timer counts up to MAX_TIME_INTERVAL; crossing it flushes any total
		// still waiting.
		if (m_showAddHpTimeInterval < MAX_TIME_INTERVAL) {
			m_showAddHpTimeInterval += Time.deltaTime;
			if(m_showAddHpTimeInterval >= MAX_TIME_INTERVAL){
				if(m_addAllHp > 0){
					ShowAddHpInfo (m_addAllHp);
					m_addAllHp = 0;
				}
			}
		}
	}

	public void UpdateSkillHpAnimShow()
	{
		// Same flush for damage, so a batched total appears at most about MAX_TIME_INTERVAL after
		// the last popup.
		if (m_showHpTimeInterval < MAX_TIME_INTERVAL) {
			m_showHpTimeInterval += Time.deltaTime;
			if(m_showHpTimeInterval >= MAX_TIME_INTERVAL){
				if(m_delAllHp > 0){
					ShowSkillHpInfo (m_delAllHp);
					m_delAllHp = 0;
				}
			}
		}
	}

	public override void SetAllParticlePause (bool b)
	{
		// Propagates only when the state changes, so repeated calls with the same value do
		// nothing.
		if (b != m_particlePause)
		{
			m_particlePause = b;
			if( m_shoot != null )
			{
				m_shoot.SetAllParticlePause(b);
			}
			if( m_skill != null )
			{
				m_skill.SetAllParticlePause(b);
			}
		}
	}

	public override void ClearTargets()
	{
		if( m_shoot != null )
		{
			m_shoot.ClearTargets();
		}
		if( m_skill != null )
		{
			m_skill.ClearTargets();
		}
		if( m_weapon != null )
		{
			m_weapon.ClearTargets();
		}
		if( m_weaponTemp != null )
		{
			m_weaponTemp.ClearTargets();
		}
		// Also drops the round's batched numbers and miss state.
		ResetRoundInfo();
	}

	/// <summary>
	/// 结束一轮攻击时，清理显示数据
	/// </summary>
	public void ResetRoundInfo()
	{
		isShowMiss = false;
        isNeedShowMiss = false;
        m_missShowTime = MISSTIME;

		m_delAllHp = 0;
		m_addAllHp = 0;
	}

    public void SetShowSkillAnim(long skillID)
    {
        if (skillInfoAnim != null)
        {
			skillInfoAnim.transform.localScale = transform.localScale;
			skillInfoAnim.transform.position = transform.position + new Vector3(0, 0.2f, 0);
			skillInfoAnim.SetSkillNameText(skillID);
        }
    }

	public void SetMSBuffs(int[] buffType)
	{
		// This loop only removes effects; new ones are created by CheckShowBuffs. An index is
		// skipped when no effect prefab exists for it.
		for (int i = 0; i < buffType.Length; i++)
		{
			GameObject mapFVBattleBuffs = WorldMapMgr.getInstance().GetMapFVBattleBuffs(i);
			if(mapFVBattleBuffs != null)
			{
				if(buffType[i] == 1 && showBuffs[i] == null)
				{
					continue;
				}else{
					// Clearing buff 1 or 29 resumes the particles paused by CheckShowBuffs.
					// Clearing buff 0 or 4 stops the remaining burn or continuous-damage ticks.
					if(buffType[i] == 0 && showBuffs[i] != null)
					{
						Destroy(showBuffs[i]);
						showBuffs[i] = null;
						//防御祝福需要暂停全部的粒子
						if(i == 1 || i == 29){
							SetAllParticlePause(false);
						}else if(i == 0){
							fireTime = 0;
							fireHp = 0;
						} else if(i == 4){
							contDamageTime = 0;
							contDamageHp = 0;
						}
					}
				}
			}
		}
		
		// Must run before SetCurBuffs, because it compares the old state of buff 22 with the new
		// one; a monster losing that buff ends its skill.
		if (isMonster && curBuffs[22] == 1 && buffType[22] == 0)
		{
			m_skill.EndSkill();
		}
		
		SetCurBuffs(buffType);
		
		// Lock flags are recomputed from the new buffs; GetCanAtK reads the attack flag.
		CheckIsBeLock();
	}
	
	/// <summary>
	/// 设定单位当前的状态
	/// </summary>
	/// <param name="buffType">Buff type.</param>
	public void SetCurBuffs(int[] buffType)
	{
		curBuffs = buffType;
	}
	
	/// <summary>
	/// 设定msg在客户端二维数组中的坐标
	/// </summary>
	/// <param name="sPos">S position.</param>
	public void SetMsPos (int sPos)
	{
		pos = sPos;
	}
	
	public int GetMsPos()
	{
		return pos;
	}
	
	//生成灰烬并隐藏船
	public void SetDead()
	{
		// Requires m_troopHandle; the troop is told which ship died by m_msID.
		m_troopHandle.SetMSDead(m_msID);
	}
	
	/// <summary>
	/// 移动至目标点
	/// </summary>
	/// <param name="trans">Trans.</param>
	public void SetMoveToTarget(Transform trans,bool needRot = true)
	{
		Vector3 souPos = this.transform.worldToLocalMatrix.MultiplyVector(this.transform.position - this.transform.position);
		
		Vector3 targetPos = trans.right * souPos.x + trans.up * souPos.y + trans.forward * souPos.z;
		
		Vector3 posT;
		// When needRot is false, the ship turns to face the destination immediately, before the
		// move starts.
		if(!needRot){
			posT = trans.position + targetPos;
			this.transform.LookAt(posT);
		}
		m_move.GoTarget(trans, trans.position + targetPos, false);
	}
	
	/// <summary>
	/// 是否可以攻击
	/// </summary>
	/// <returns><c>true</c>, if atk was caned, <c>false</c> otherwise.</returns>
	public bool GetCanAtK()
	{
		return !isBeLockAttack;
		
	}
	
	/// <summary>
	/// 是否可以发射技能
	/// </summary>
	/// <returns><c>true</c>, if atk was caned, <c>false</c> otherwise.</returns>
	public bool CanCastSkill()
	{
		// Always allowed; isBeLockSkill is not consulted here.
		return true;
		
	}
	
	/// <summary>
	/// 检验所有的Buff状态
	/// </summary>
	public void CheckShowBuffs(int buffID)
	{
		// A negative ID is ignored, while an ID past the end of curBuffs or showBuffs would throw.
		if(buffID < 0){
			return;
		}
		if(curBuffs[buffID] == 1 && showBuffs[buffID] == null)
		{
			GameObject buffObj = WorldMapMgr.getInstance().GetMapFVBattleBuffs(buffID);
			if(buffObj != null)
			{
				showBuffs[buffID] = Instantiate(buffObj) as GameObject;
				showBuffs[buffID].transform.position = transform.position + new Vector3(0,0.5f,0);
				//防御祝福需要暂停全部的粒子
				if(buffID == 1 || buffID == 29){
					SetAllParticlePause(true);
					float f = 1.5f;
					showBuffs[buffID].transform.localScale = new Vector3(f, f, f);
				}
			}
		}	
	}
	
	/// <summary>
	/// 是否显示攻防装备的护罩
	/// </summary>
	public void CheckMSEquShieldShow()
	{
		//护罩，攻防装备，护盾被禁用
		if(curBuffs[11] == 0 && curBuffs[12] == 0 && (m_troopHandle.m_isBeProtectByMan)
		   &&	m_troopHandle.m_proManWeapon[0] != null)
		{
			// Only the first matching protection kind is ended, since the branches are else-if.
			// Each branch handles only protector slots 0 and 1, and m_troopHandle must be set.
			for(int i = 0 ; i < 2; i++)
			{
				if(m_troopHandle.m_proManWeapon[i] != null){
					m_troopHandle.m_proManWeapon[i].EndAttack();
				}
			}
		}
		else if(curBuffs[13] == 0 && curBuffs[14] == 0 && (m_troopHandle.m_isBeProtectByGod)
		        &&	m_troopHandle.m_proGodWeapon[0] != null)
		{
			for(int i = 0 ; i < 2; i++)
			{
				if(m_troopHandle.m_proGodWeapon[i] != null){
					m_troopHandle.m_proGodWeapon[i].EndAttack();
				}
			}
		}
		else if(curBuffs[22] == 0 && (m_troopHandle.m_isBeProtectByMachine)
		        &&	m_troopHandle.m_proMachineWeapon[0] != null)
		{
			for(int i = 0 ; i < 2; i++)
			{
				if(m_troopHandle.m_proMachineWeapon[i] != null){
					m_troopHandle.m_proMachineWeapon[i].EndAttack();
				}
			}
		}
	}
	
	/// <summary>
	/// 建造血量增减动画
	/// </summary>
	public void ShowAddHpInfo(long addHp, int showNum = 1, float showTime = 0)
	{
		// Batching rule: if more than MIN_TIME_INTERVAL has passed since the last popup, the new
		// amount plus any pending total is shown at once and the timer restarts. Otherwise the
		// amount is added to the pending total, which UpdateAddHpAnimShow flushes later.
		if (m_showAddHpTimeInterval > MIN_TIME_INTERVAL)
		{
			long numAddhp = addHp + m_addAllHp;
			float converOffX = UnityEngine.Random.Range(-0.2f, 0.2f);
			float converOffY = UnityEngine.Random.Range(-0.2f, 0.2f);
			CreatAddHpAnim(numAddhp, transform.position + new Vector3(converOffX, 0.3f, converOffY));
			m_addAllHp = 0;
			m_showAddHpTimeInterval = 0;
		}
		else{
			m_addAllHp += addHp;
		}
	}
	
	/// <summary>
	/// 建造血量增减动画
	/// </summary>
	public void ShowSkillHpInfo(long delHp, int showNum = 1, float showTime = 0)
	{
		// Same rule for damage. Example: after a popup at t=0, a 100 hit at 0.05 s is held, and a
		// 50 hit at 0.3 s shows 150. The timer is 0 after spawn, so hits in the first 0.1 s are
		// held.
		if (m_showHpTimeInterval > MIN_TIME_INTERVAL)
		{
			long numDelhp = delHp + m_delAllHp;
			float converOffX = UnityEngine.Random.Range(-0.2f, 0.2f);
			float converOffY = UnityEngine.Random.Range(-0.2f, 0.2f);
			CreatSkillHpAnim(numDelhp, transform.position + new Vector3(converOffX, 0.3f, converOffY));
			m_delAllHp = 0;
			m_showHpTimeInterval = 0;
		}
		else{
			m_delAllHp += delHp;
		}
	}
	
	/// <summary>
	/// 检验是否显示MISS
	/// </summary>
	public bool CheckIsMiss()
	{
		// Buffs 3 and 28 are the states in which a zero-damage hit is shown as a miss.
		return curBuffs[3] == 1 || curBuffs[28] == 1;
	}

	public void CreatSkillHpAnim(long hp, Vector3 pos)
	{
        // Hidden ships show nothing here. Callers have already reset their pending totals, so that
        // damage is not shown later.
        if (m_isNeedHide)
        {
            return;
        }

        if (m_troopHandle != null && !m_troopHandle.m_isShow)
        {
            return;
        }

		if (hp != 0)
		{
			GameObject hpAnimObj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMeastureSkill")) as GameObject;
            MapBattleMeastureSkill hpAnim = hpAnimObj.GetComponent<MapBattleMeastureSkill>();
            hpAnim.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
            hpAnim.transform.position = pos;
			// Damage is always shown as a negative number, whatever sign is passed in.
			if(hp > 0)
			{
				hp = -hp;
			}
			hpAnim.SetHpInfo(hp, true);
		}
		else{
			// At most one miss marker per round: isShowMiss stays set until ResetRoundInfo or
			// despawn.
			if(isShowMiss || !CheckIsMiss())
			{
				return;
			}
			isShowMiss = true;

			GameObject hpAnimObj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMiss")) as GameObject;
			MapBattleMeastureSkill hpAnim = hpAnimObj.GetComponent<MapBattleMeastureSkill>();
			hpAnim.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
			hpAnim.transform.position = pos;
            hpAnim.SetHpInfo(0, true);
		}
	}
	
	public void SetBuffsValues(long[] buffsValues)
	{
		bValues = buffsValues;
		// Each over-time total is split into 4 ticks with integer division, so 1001 gives 250 per
		// tick and the remainder is not shown. Setting m_interval to -1 makes the first tick fire
		// on the next update.
		if (bValues[0] > 0){
			fireTime = 4;
			fireHp = bValues[0] / fireTime;
			m_interval = -1;
		}
		if (bValues[4] > 0){
			contDamageTime = 4;
			contDamageHp = bValues[4] / contDamageTime;
			m_interval = -1;
		}
	}
	
	public void SetMissShow(bool isMiss)
	{
		isNeedShowMiss = isMiss;
	}
	
	public void SetAddHp(long hp)
	{
		// Repair from here is shown at once, skipping the batching in ShowAddHpInfo, and is also
		// forwarded to the troop.
		if (hp > 0) {
			float converOffX = UnityEngine.Random.Range (0.01f, 0.1f);
			float converOffY = UnityEngine.Random.Range (0.01f, 0.1f);
			CreatAddHpAnim (hp, transform.position + new Vector3 (converOffX, 0.5f, converOffY));
			m_troopHandle.SetAddHp (hp);
		}
	}
	
	public void CreatAddHpAnim(long hp, Vector3 pos)
	{
		// Unlike damage popups, repair popups are not suppressed for hidden ships.
		GameObject hpAnimObj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing")) as GameObject;
        MapBattleMeastureSkill hpAnim = hpAnimObj.GetComponent<MapBattleMeastureSkill>();
        hpAnim.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
        hpAnim.transform.position = pos;
        hpAnim.SetHpInfo(hp, true);
	}

    public void CreatShipWeapon(MainShipEquData equData)
    {
        // Equipment with a non-positive type, group or index is ignored.
        if (equData.type > 0 && equData.group > 0 && equData.index > 0)
        {
            m_weapon.CreatWeapon(equData);
        }
    }

    public void CreatShipTempWeapon(MainShipEquData equData)
    {
        if (equData.type > 0 && equData.group > 0 && equData.index > 0)
        {
            m_weaponTemp.CreatWeapon(equData);
        }
    }

    public bool IsWeaponAtkTroopCenter(bool isTemp)
    {
        if (isTemp)
        {
            // True only when the weapon attacks the troop centre and is not attacking several
            // targets.
            return m_weaponTemp.IsWeaponAtkTroopCenter() && !m_weaponTemp.IsWeaponAttackAndMoreTarget();
        }
        else
        {
            return m_weapon.IsWeaponAtkTroopCenter() && !m_weapon.IsWeaponAttackAndMoreTarget();
        }
    }

    public void AddEquSkillTarget(bool isTemp, Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int[] targetBuffs, int[] selfBuffs, int groupIndex)
    {
        // isTemp selects the temporary weapon set; the other arguments pass through unchanged.
        if (!isTemp)
        {
            m_weapon.AddEquSkillTarget(target, delHp, targetTroop, targetBuffs, selfBuffs, groupIndex);
        }
        else
        {
            m_weaponTemp.AddEquSkillTarget(target, delHp, targetTroop, targetBuffs, selfBuffs, groupIndex);
        }
    }

    public void CheckIsBeLock()
    {
        isBeLockAttack = CheckIsBeLockShoot(curBuffs);
        isBeLockSkill = CheckIsBeLockSkill(curBuffs);
    }

    public void ResetIsBeLock()
    {
        isBeLockAttack = false;
        isBeLockSkill = false;
    }
}
