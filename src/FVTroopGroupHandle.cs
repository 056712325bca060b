/*
 * Runs one troop on the battle map. The troop owns up to four ship groups and two mother ships and
 * tracks their hit points. It places the health bar and floating damage or heal numbers over the
 * troop, and it decides whether a shot meets one of its protective shields. Each frame, Update
 * advances the skill-layer and miss timers only under passive update, and always moves the info
 * bar, flushes batched numbers and runs the delayed equipment-weapon start. Awake allocates the
 * fixed-size slot arrays that the pool handlers OnSpawn and OnDespawn later reset, and msPosInfo
 * maps each mother ship's msID to slot 0 or 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FVTroopGroupHandle : FVHandleBase
{
	/// <summary>
	/// Seconds a pending miss waits before its number is shown; the miss timer is also reset to
	/// this value.
	/// </summary>
	public float MISSTIME = 1.5f;

	/// <summary>
	/// When a damage or heal interval timer reaches this many seconds, the amount batched so far is
	/// shown as one number and the timer stops counting.
	/// </summary>
	public float MAX_TIME_INTERVAL = 2.0f;

	/// <summary>
	/// A troop-level number is shown at once only if more than this many seconds have passed since
	/// the last one; otherwise the amount joins the batch.
	/// </summary>
	public float MIN_TIME_INTERVAL = 1.0f;

	/// <summary>
	/// Seconds between SetTroopAttack and the mother ships' equipment weapons starting.
	/// </summary>
	public float EQU_DELAY_TIME = 1.0f;

	public bool isMonster;

	public long troopID;

	public FVTroopGroupCombatComponent combat;

	public FVTroopGroupBuffHandle buffHandle;

	public FVMapBattleField battleField;

	public FVChapterBattleField battleFieldChapter;

	public FVShipGroupHandle[] shipGroup;

	public FVMotherShipHandle[] mShip;

	/// <summary>
	/// Maps msID to slot index 0 or 1 in mShip, msCurHp and msBeAtkHp. GetMSIndexByMSID adds
	/// entries and SetMSDead removes them.
	/// </summary>
	public Dictionary<int, int> msPosInfo;

	public long maxHp;

	public long curHp;

	public MapShipHealthBar troopInfoBar;

	public MapBattleMeasture hpInfoAnim;

	public MapBattleMeasture hpSkillInfoAnim;

	public Vector3 troopCenterPos;

	public Vector3 troopShipCenter;

	public Vector3 mainShipCenterPos;

	public GameObject m_deadParticle;

	public bool isInitTroopInfo;

	/// <summary>
	/// Per-slot hit points of the four ship groups. GetCurHpInfo and GenHpInfo add them to msCurHp
	/// for attackers and passive-update troops.
	/// </summary>
	public long[] sgCurHp;

	public long[] msCurHp;

	public long[] sgBeAtkHp;

	public long[] msBeAtkHp;

	/// <summary>
	/// One local offset per slot. UpdateInfoBarMove rotates it by rotate to turn a group's position
	/// back into the bar position.
	/// </summary>
	public Vector3[] posOff;

	public float rotate;

	/// <summary>
	/// Seconds the info bar keeps following the troop. SetTroopInfoBarMove sets 10, each new bar
	/// position resets it to 5, and -1 stops tracking.
	/// </summary>
	public float moveTime;

	/// <summary>
	/// Hit points shown for a defender outside passive update. SetDefendHpInfo and
	/// RefreshDefendHpInfo add to it, while SetTroopCurHp and ClearCurHpInfo overwrite it.
	/// </summary>
	public long defCurHp;

	public long defAtkHp;

	public string playerName;

	public int icon;

	public bool isAttack;

	public FVEmptyTroopGroupHandle fakeTroop;

	public Vector3 fakeTroopPos;

	/// <summary>
	/// Countdown set by SetSkillMS. Below one second the skill ship becomes m_specialMSID, and
	/// below zero its layer returns to Default.
	/// </summary>
	public float skillMissTime;

	public int skillMSID;

	/// <summary>
	/// msID of the mother ship that UpdateSpecial updates on its own; -1 means none.
	/// </summary>
	public int m_specialMSID;

	public bool m_isBeProtectBySkill;

	private ShieldType m_shieldTypeBySkill;

	public Vector3 lastMovePosition;

	public long allDelHp;

	public float skillShowTime;

	public float m_missShowTime;

	public bool isNeedShowMiss;

	public bool isShowMiss;

	/// <summary>
	/// Damage that ShowSkillHpInfo holds back while troop-level numbers arrive less than
	/// MIN_TIME_INTERVAL apart.
	/// </summary>
	public long m_delAllHp;

	/// <summary>
	/// Seconds since the last troop-level damage number, counted up only until MAX_TIME_INTERVAL.
	/// </summary>
	public float m_showHpTimeInterval;

	public long m_addAllHp;

	public float m_showAddHpTimeInterval;

	/// <summary>
	/// When set, per-group damage and heal numbers go to the troop-level batch instead.
	/// SetTroopGroupState copies the flag to every group and ship.
	/// </summary>
	public bool m_isNeedHide;

	public bool m_isShow;

	public int m_towerType;

	/// <summary>
	/// Point kind read by IsRelic, IsTower, IsJokerBox, IsNPCDepotB and IsWorldBoss. OnSpawn sets
	/// it to -1 so none of them match.
	/// </summary>
	public int m_pointType;

	public FVMotherShipHandle relicDefend;

	/// <summary>
	/// Rotated offset added to the bar position in UpdateInfoBarMove.
	/// </summary>
	public Vector3 centerPosOff;

	public FVMotherShipHandle worldBossDefend;

	public FVMotherShipHandle[] cityTowerDefends;

	/// <summary>
	/// World-space ends of the shield segment, set by SetTroopProPos and tested in GetPoint.
	/// </summary>
	public Vector3 proLPos;

	public Vector3 proRPos;

	public bool m_isBeProtectByMan;

	private ShieldType m_shieldTypeByMan;

	public FVMothershipWeaponBase[] m_proManWeapon;

	public bool m_isBeProtectByGod;

	private ShieldType m_shieldTypeByGod;

	public FVMothershipWeaponBase[] m_proGodWeapon;

	public bool m_isBeProtectByMachine;

	private ShieldType m_shieldTypeByMachine;

	public FVMothershipWeaponBase[] m_proMachineWeapon;

	/// <summary>
	/// Countdown to starting the equipment weapons; a negative value means idle.
	/// </summary>
	public float m_equDelayTime;

	/// <summary>
	/// The skill, passive and miss timers advance only under passive update. Bar movement, number
	/// flushes and the equipment delay run every frame.
	/// </summary>
	private void Update()
	{
		if (this.m_isPassiveUpdate)
		{
			this.UpdatePassive();
			this.UpdateMSSkill();
			this.UpdateMissShow();
		}
		this.UpdateInfoBarMove();
		this.UpdateSkillHpAnimShow();
		this.UpdateAddHpAnimShow();
		this.UpdateMSEquDelayAttack();
	}

	private void UpdateMSSkill()
	{
		if (this.skillMissTime > 0f)
		{
			this.skillMissTime -= Time.deltaTime;
			// From the last second on, m_specialMSID names the skill ship, so UpdateSpecial
			// updates that ship alone.
			if (this.skillMissTime < 1f)
			{
				this.m_specialMSID = this.skillMSID;
			}
			if (this.skillMissTime < 0f)
			{
				// Pinning the timer at -1 stops this branch from running again until SetSkillMS
				// sets a new time. Example: a time of 3 hands the ship to UpdateSpecial after
				// about 2 seconds and restores its layer after 3.
				this.skillMissTime = -1f;
				FVMotherShipHandle skillShip = this.GetMSByMSID(this.skillMSID);
				if (skillShip != null)
				{
					Common.SetObjectLayer(skillShip.gameObject, "Default");
					// skillMSID is cleared only when the ship is found, but m_specialMSID is
					// cleared in either case.
					this.skillMSID = 0;
				}
				this.m_specialMSID = -1;
			}
		}
	}

	private void UpdateSkillHpInfo()
	{
		if (this.skillShowTime > 0f)
		{
			this.skillShowTime -= Time.deltaTime;
			if (this.skillShowTime < 0f)
			{
				this.skillShowTime = 0f;
			}
		}
	}

	public void UpdateMissShow()
	{
		// The miss number needs both a running timer and a pending miss set by SetMissShow.
		if (this.m_missShowTime > 0f && this.isNeedShowMiss)
		{
			this.m_missShowTime -= Time.deltaTime;
			if (this.m_missShowTime < 0f)
			{
				this.isNeedShowMiss = false;
				this.CreatSkillHpAnim(0L, this.troopCenterPos + new Vector3(0f, 0.3f, 0f));
				// The timer goes back to MISSTIME so the next miss waits the full time again.
				this.m_missShowTime = this.MISSTIME;
			}
		}
	}

	public void UpdateAddHpAnimShow()
	{
		// The timer stops once it reaches MAX_TIME_INTERVAL and stays there until ShowAddHpInfo
		// resets it to zero. On the frame it crosses, any batched heal is flushed. Example with
		// the defaults: a heal arriving 0.5 s after a shown number is batched, because 0.5 is not
		// above 1.0, and it is shown when the timer passes 2.0.
		if (this.m_showAddHpTimeInterval < this.MAX_TIME_INTERVAL)
		{
			this.m_showAddHpTimeInterval += Time.deltaTime;
			if (this.m_showAddHpTimeInterval >= this.MAX_TIME_INTERVAL && this.m_addAllHp > 0L)
			{
				this.ShowAddHpInfo(-1, this.m_addAllHp, 1, 0f);
				this.m_addAllHp = 0L;
			}
		}
	}

	public void UpdateSkillHpAnimShow()
	{
		// Works like UpdateAddHpAnimShow but for damage: when the timer crosses MAX_TIME_INTERVAL,
		// the batched damage in m_delAllHp is shown as one number.
		if (this.m_showHpTimeInterval < this.MAX_TIME_INTERVAL)
		{
			this.m_showHpTimeInterval += Time.deltaTime;
			if (this.m_showHpTimeInterval >= this.MAX_TIME_INTERVAL && this.m_delAllHp > 0L)
			{
				this.ShowSkillHpInfo(-1, this.m_delAllHp, 1, 0f);
				this.m_delAllHp = 0L;
			}
		}
	}

	public GameObject GetShowObj(FVTroopGroupHandle.CoverType type)
	{
		FVTroopGroupHandle.CoverTroopType troopType;
		// The cover kind is chosen by precedence: a world boss defender wins over monster, monster
		// over a chapter battle field, and anything else is Normal.
		if (this.worldBossDefend != null)
		{
			troopType = FVTroopGroupHandle.CoverTroopType.WorldBoss;
		}
		else if (this.isMonster)
		{
			troopType = FVTroopGroupHandle.CoverTroopType.Monster;
		}
		else if (this.battleFieldChapter != null)
		{
			troopType = FVTroopGroupHandle.CoverTroopType.Chapter;
		}
		else
		{
			troopType = FVTroopGroupHandle.CoverTroopType.Normal;
		}
		return this.buffHandle.GetShowProCoverObj(troopType, type);
	}

	private void UpdateInfoBarMove()
	{
		// Only attacking troops move their bar.
		if (!this.isAttack)
		{
			return;
		}
		if (this.moveTime > 0f)
		{
			this.moveTime -= Time.deltaTime;
			int pos = -1;
			// The anchor is the first live ship group, or else the first live mother ship with its
			// map position as pos. When no ship is left, pos stays -1 and the bar stays put while
			// moveTime runs out.
			Vector3 randomGroupPos = this.GetRandomGroupPos(out pos);
			if (pos != -1)
			{
				Vector3 rotatedOff = Quaternion.Euler(new Vector3(0f, this.rotate, 0f)) * this.posOff[pos];
				// Subtracting the slot's rotated offset turns the group's position back into the
				// troop centre, and centerPosOff is then added.
				Vector3 barPos = randomGroupPos - rotatedOff + this.centerPosOff;
				if (this.lastMovePosition != barPos)
				{
					this.SetTroopInfoBarPos(barPos);
					this.lastMovePosition = barPos;
					// Each change of position opens a new 5 second window, so the bar keeps
					// following for as long as the anchor moves.
					this.moveTime = 5f;
					// Within 0.1 units of the centre, the bar snaps to the centre and moveTime -1
					// ends tracking.
					if ((barPos - this.troopCenterPos).magnitude < 0.1f)
					{
						barPos = this.troopCenterPos;
						this.SetTroopInfoBarPos(this.troopCenterPos);
						this.lastMovePosition = this.troopCenterPos;
						this.moveTime = -1f;
					}
					// The minimap icon follows the same point, including after a snap to the
					// centre.
					if (this.battleField != null)
					{
						this.battleField.SetTroopMiniIconPos(this.troopID, barPos);
					}
				}
			}
		}
	}

	private void UpdateMSEquDelayAttack()
	{
		// SetTroopAttack arms this timer with EQU_DELAY_TIME. On the frame it crosses zero, the
		// equipment weapons start and the shield display is checked, just once, because the value
		// is then negative.
		if (this.m_equDelayTime < 0f)
		{
			return;
		}
		this.m_equDelayTime -= Time.deltaTime;
		if (this.m_equDelayTime < 0f)
		{
			this.SetMSWeaponAttack();
			this.CheckShipGroupEquShieldBuffsShow();
		}
	}

	/// <summary>
	/// Moves the skill ship onto the SkillBoat layer. UpdateMSSkill puts it back on Default when
	/// the time runs out.
	/// </summary>
	public void SetSkillMS(float time, int id)
	{
		this.skillMissTime = time;
		this.skillMSID = id;
		FVMotherShipHandle skillShip = this.GetMSByMSID(this.skillMSID);
		if (skillShip != null)
		{
			Common.SetObjectLayer(skillShip.gameObject, "SkillBoat");
		}
	}

	/// <summary>
	/// Puts both mother-ship slots back on the Default layer, including a ship that SetSkillMS
	/// moved.
	/// </summary>
	public void SetMSLayer()
	{
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				Common.SetObjectLayer(this.mShip[i].gameObject, "Default");
			}
		}
	}

	/// <summary>
	/// Updates ship groups first, then mother ships, then the combat component.
	/// </summary>
	public override void UpdateAllComponent()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				this.shipGroup[i].SelfUpdate();
			}
		}
		for (int j = 0; j < this.mShip.Length; j++)
		{
			if (this.mShip[j] != null)
			{
				this.mShip[j].SelfUpdate();
			}
		}
		if (this.combat != null)
		{
			this.combat.SelfUpdate();
		}
	}

	/// <summary>
	/// The cached m_particlePause makes a repeated call with the same value do nothing.
	/// </summary>
	public override void SetAllParticlePause(bool b)
	{
		if (b != this.m_particlePause)
		{
			this.m_particlePause = b;
			for (int i = 0; i < this.shipGroup.Length; i++)
			{
				if (this.shipGroup[i] != null)
				{
					this.shipGroup[i].SetAllParticlePause(b);
				}
			}
			for (int j = 0; j < this.mShip.Length; j++)
			{
				if (this.mShip[j] != null)
				{
					this.mShip[j].SetAllParticlePause(b);
				}
			}
		}
	}

	/// <summary>
	/// Allocates the slot arrays that every other method indexes without checking: four ship-group
	/// slots and two mother-ship slots, each with matching hit-point arrays.
	/// </summary>
	private void Awake()
	{
		this.isAttack = false;
		this.sgCurHp = new long[4];
		this.msCurHp = new long[2];
		this.sgBeAtkHp = new long[4];
		this.msBeAtkHp = new long[2];
		this.shipGroup = new FVShipGroupHandle[4];
		this.mShip = new FVMotherShipHandle[2];
		this.msPosInfo = new Dictionary<int, int>();
		this.m_isPassiveUpdate = false;
		this.m_passivePauseTime = -1f;
		this.m_particlePause = false;
		this.m_specialMSID = -1;
		this.skillShowTime = 0f;
		this.allDelHp = 0L;
		this.isShowMiss = false;
		this.isNeedShowMiss = false;
		this.m_missShowTime = this.MISSTIME;
		// Hooking the pool events here means every reuse runs OnSpawn and OnDespawn.
		this.m_pool.Spawned += new EventHandler(this.OnSpawn);
		this.m_pool.Despawned += new EventHandler(this.OnDespawn);
		this.isInitTroopInfo = false;
		this.m_isNeedHide = false;
		this.m_towerType = 0;
		this.m_isShow = true;
		this.m_isBeProtectBySkill = false;
		this.m_isBeProtectByMan = false;
		this.m_proManWeapon = new FVMothershipWeaponBase[2];
		this.m_isBeProtectByGod = false;
		this.m_proGodWeapon = new FVMothershipWeaponBase[2];
		this.m_isBeProtectByMachine = false;
		this.m_proMachineWeapon = new FVMothershipWeaponBase[2];
		this.cityTowerDefends = new FVMotherShipHandle[4];
	}

	/// <summary>
	/// Resets identity, hit points and flags for a fresh use. Array lengths stay as Awake made
	/// them; the slot objects are released in OnDespawn.
	/// </summary>
	public override void OnSpawn(object sender, EventArgs e)
	{
		this.isAttack = false;
		this.battleField = null;
		this.battleFieldChapter = null;
		this.troopID = 0L;
		this.isMonster = false;
		this.defCurHp = 0L;
		this.defAtkHp = 0L;
		this.maxHp = 0L;
		this.curHp = 0L;
		this.playerName = string.Empty;
		this.icon = 0;
		this.msPosInfo.Clear();
		this.m_isPassiveUpdate = false;
		this.m_passivePauseTime = -1f;
		// combat must already be assigned, because it is used here without a null check.
		this.combat.Init();
		this.m_specialMSID = -1;
		this.lastMovePosition = Vector3.zero;
		this.troopCenterPos = Vector3.zero;
		this.isShowMiss = false;
		this.isNeedShowMiss = false;
		this.m_missShowTime = this.MISSTIME;
		this.isInitTroopInfo = false;
		this.m_showHpTimeInterval = 0f;
		this.m_showAddHpTimeInterval = 0f;
		this.m_isNeedHide = false;
		this.m_towerType = 0;
		this.m_isShow = true;
		this.centerPosOff = Vector3.zero;
		this.proLPos = Vector3.zero;
		this.proRPos = Vector3.zero;
		this.m_isBeProtectBySkill = false;
		this.m_isBeProtectByMan = false;
		this.m_isBeProtectByGod = false;
		this.m_isBeProtectByMachine = false;
		this.m_equDelayTime = -1f;
		for (int i = 0; i < 2; i++)
		{
			this.m_proManWeapon[i] = null;
			this.m_proGodWeapon[i] = null;
			this.m_proMachineWeapon[i] = null;
		}
		// -1 matches no Is method, so the scale and height changes for point types stay off until
		// a type is assigned.
		this.m_pointType = -1;
	}

	/// <summary>
	/// Returns every child ship, defender and fake troop to the pool, destroys the UI objects and
	/// zeroes the slot hit points so the next spawn starts empty.
	/// </summary>
	public override void OnDespawn(object sender, EventArgs e)
	{
		base.OnDespawn(sender, e);
		this.skillShowTime = 0f;
		this.allDelHp = 0L;
		// msCurHp and msBeAtkHp are indexed up to mShip's length, so all three must keep the same
		// size, as Awake makes them.
		for (int i = 0; i < this.mShip.Length; i++)
		{
			this.msCurHp[i] = 0L;
			this.msBeAtkHp[i] = 0L;
			if (this.mShip[i] != null)
			{
				PoolManager.Despawn(this.mShip[i].gameObject);
				this.mShip[i] = null;
			}
		}
		for (int j = 0; j < this.shipGroup.Length; j++)
		{
			this.sgCurHp[j] = 0L;
			this.sgBeAtkHp[j] = 0L;
			if (this.shipGroup[j] != null)
			{
				PoolManager.Despawn(this.shipGroup[j].gameObject);
				this.shipGroup[j] = null;
			}
		}
		if (this.troopInfoBar != null)
		{
			UnityEngine.Object.Destroy(this.troopInfoBar.gameObject);
			this.troopInfoBar = null;
		}
		if (this.hpInfoAnim != null)
		{
			UnityEngine.Object.Destroy(this.hpInfoAnim.gameObject);
			this.hpInfoAnim = null;
		}
		if (this.hpSkillInfoAnim != null)
		{
			UnityEngine.Object.Destroy(this.hpSkillInfoAnim.gameObject);
			this.hpSkillInfoAnim = null;
		}
		if (this.fakeTroop != null)
		{
			PoolManager.Despawn(this.fakeTroop.gameObject);
			this.fakeTroop = null;
		}
		if (this.relicDefend != null)
		{
			PoolManager.Despawn(this.relicDefend.gameObject);
			this.relicDefend = null;
		}
		if (this.worldBossDefend != null)
		{
			PoolManager.Despawn(this.worldBossDefend.gameObject);
			this.worldBossDefend = null;
		}
		this.ClearCityTowerDefends();
		this.buffHandle.DestroyBuffs();
		// This removes the troop from the map battle field unless passive update is on; the flag
		// is read before OnSpawn clears it.
		this.DestroyThisTroop();
		this.skillMissTime = -1f;
		this.skillMSID = 0;
		this.moveTime = -1f;
		this.rotate = 0f;
		this.m_showHpTimeInterval = 0f;
		this.m_showAddHpTimeInterval = 0f;
		this.m_isShow = true;
		this.buffHandle.coverShowTime = -1f;
	}

	/// <summary>
	/// index must be 0 to 3, the size Awake gives cityTowerDefends.
	/// </summary>
	public void ClearSingleCityTowerDefend(int index)
	{
		if (this.cityTowerDefends[index] != null)
		{
			PoolManager.Despawn(this.cityTowerDefends[index].gameObject);
			this.cityTowerDefends[index] = null;
		}
	}

	public void ClearCityTowerDefends()
	{
		for (int i = 0; i < this.cityTowerDefends.Length; i++)
		{
			this.ClearSingleCityTowerDefend(i);
		}
	}

	public void SetTroopGroupID(long tID)
	{
		this.troopID = tID;
	}

	public long GetTroopID()
	{
		return this.troopID;
	}

	/// <summary>
	/// pos is 0 to 3; the group and its hit points are stored in the same slot.
	/// </summary>
	public void SetShipGroupByPos(int pos, FVShipGroupHandle sg, long mHp, long atkHp)
	{
		this.shipGroup[pos] = sg;
		this.sgCurHp[pos] = mHp;
		this.sgBeAtkHp[pos] = atkHp;
	}

	/// <summary>
	/// Adds to the defend totals, so several defending parts can be summed; ClearCurHpInfo resets
	/// them to zero.
	/// </summary>
	public void SetDefendHpInfo(long curHp, long atkHp, long mHp)
	{
		this.defCurHp += curHp;
		this.defAtkHp += atkHp;
	}

	/// <summary>
	/// Accumulates like SetDefendHpInfo; the first argument is added to defCurHp.
	/// </summary>
	public void RefreshDefendHpInfo(long mHp, long atkHp)
	{
		this.defCurHp += mHp;
		this.defAtkHp += atkHp;
	}

	public void ClearCurHpInfo()
	{
		this.defCurHp = 0L;
		this.defAtkHp = 0L;
	}

	public void SetMainShipCenterPos(Vector3 pos)
	{
		this.mainShipCenterPos = pos;
	}

	/// <summary>
	/// Gets or creates the slot for msID. A third distinct msID while both slots are taken gets
	/// index 2, and the ship is not stored.
	/// </summary>
	public void SetMSByMSID(int msID, FVMotherShipHandle ms, long mHp, long atkHp, int pos)
	{
		int msIndex = this.GetMSIndexByMSID(msID, true);
		if (msIndex > 1)
		{
			return;
		}
		ms.SetMsPos(pos);
		// The troop's isMonster must be set before ships are added, since it is copied here.
		ms.isMonster = this.isMonster;
		this.mShip[msIndex] = ms;
		this.msCurHp[msIndex] = mHp;
		this.msBeAtkHp[msIndex] = atkHp;
		if (this.msPosInfo.Count == 2)
		{
			this.CheckMSPos();
		}
	}

	public void CheckMSPos()
	{
		if (this.mShip[0] == null || this.mShip[1] == null)
		{
			return;
		}
	}

	/// <summary>
	/// Slots are handed out lowest free first, capped at two. A third new msID is not stored and
	/// returns 2, and callers treat any index above 1 as "not found". With isCreat false, an
	/// unknown msID returns 0 (TryGetValue's default), so callers must also check m_msID.
	/// </summary>
	public int GetMSIndexByMSID(int msID, bool isCreat = true)
	{
		int index = 0;
		if (!this.msPosInfo.TryGetValue(msID, out index) && isCreat)
		{
			// Example: with {7:0} mapped, a new msID 9 gets 1. After 7 dies and its entry is
			// removed, the next new msID gets 0 again.
			index = (!this.msPosInfo.ContainsValue(0)) ? 0 : ((!this.msPosInfo.ContainsValue(1)) ? 1 : 2);
			if (index < 2)
			{
				this.msPosInfo.Add(msID, index);
			}
		}
		return index;
	}

	/// <summary>
	/// An index above 1 gives position 0. Otherwise the position is read from the ship in that
	/// slot, which must be filled.
	/// </summary>
	public int GetMSPosByMSID(int msID)
	{
		int msIndex = this.GetMSIndexByMSID(msID, false);
		if (msIndex > 1)
		{
			return 0;
		}
		return this.mShip[msIndex].GetMsPos();
	}

	public FVShipGroupHandle GetShipGroupByPos(int pos)
	{
		// pos outside 0 to 3 returns null instead of throwing.
		if (pos > 3 || pos < 0 || pos >= this.shipGroup.Length)
		{
			return null;
		}
		if (this.shipGroup[pos] != null)
		{
			return this.shipGroup[pos];
		}
		return null;
	}

	/// <summary>
	/// Clears boats and targets before the group goes back to the pool, and empties the slot so
	/// later loops skip it.
	/// </summary>
	public void RemoveShipGroupByPos(int pos)
	{
		if (this.shipGroup[pos] != null)
		{
			this.shipGroup[pos].m_display.CleanAllBoat();
			this.shipGroup[pos].ClearTargets();
			PoolManager.Despawn(this.shipGroup[pos].gameObject);
			this.shipGroup[pos] = null;
		}
	}

	public FVMotherShipHandle GetMSByMSID(int msID)
	{
		int msIndex = this.GetMSIndexByMSID(msID, false);
		if (msIndex > 1)
		{
			return null;
		}
		// The msID check is needed because an unknown msID maps to slot 0, which may hold a
		// different ship.
		if (this.mShip[msIndex] != null && this.mShip[msIndex].m_msID == msID)
		{
			return this.mShip[msIndex];
		}
		return null;
	}

	public void RemoveMSByMSID(int msID)
	{
		int msIndex = this.GetMSIndexByMSID(msID, false);
		if (msIndex > 1)
		{
			return;
		}
		if (this.mShip[msIndex] != null && this.mShip[msIndex].m_msID == msID)
		{
			this.mShip[msIndex].ClearTargets();
			// Unlike SetMSDead, the msPosInfo entry stays, so the same msID gets its old slot back
			// if it is added again.
			this.mShip[msIndex].SetMsPos(0);
			PoolManager.Despawn(this.mShip[msIndex].gameObject);
			this.mShip[msIndex] = null;
		}
	}

	/// <summary>
	/// Raises the bar above tall defenders: towers by 1, towers with m_towerType above 3 by 6,
	/// NPCDepotB by 2; attackers are not raised. Example: tower type 5 puts the bar at centre + 6
	/// and the HP number at + 6.5. InitTroopInfoBar must have created both UI objects first.
	/// </summary>
	public void SetTroopCenterPos(Vector3 cPos, Vector3 cShipPos)
	{
		this.troopCenterPos = cPos;
		this.troopShipCenter = cShipPos;
		float heightOff = 0f;
		if (!this.isAttack)
		{
			if (this.IsTower())
			{
				heightOff = 1f;
				if (this.m_towerType > 3)
				{
					heightOff = 6f;
				}
			}
			else if (this.IsNPCDepotB())
			{
				heightOff = 2f;
			}
		}
		this.troopInfoBar.transform.position = this.troopCenterPos + new Vector3(0f, heightOff, 0f);
		this.hpInfoAnim.transform.position = this.troopCenterPos + new Vector3(0f, heightOff + 0.5f, 0f);
	}

	/// <summary>
	/// Rotates the two local shield ends about Y by rot and moves them to troopPos, giving the
	/// world segment that GetPoint tests. Example: proL (1,0,0) at rot 90 becomes (0,0,-1) before
	/// troopPos is added.
	/// </summary>
	public void SetTroopProPos(Vector3 proL, Vector3 proR, float rot, Vector3 troopPos)
	{
		Quaternion rotation = Quaternion.Euler(new Vector3(0f, rot, 0f));
		this.proLPos = rotation * proL + troopPos;
		this.proRPos = rotation * proR + troopPos;
	}

	/// <summary>
	/// The HP number sits 0.5 above the bar, and the buff cover follows the same point.
	/// </summary>
	public void SetTroopInfoBarPos(Vector3 cPos)
	{
		this.troopInfoBar.transform.position = cPos;
		this.hpInfoAnim.transform.position = cPos + new Vector3(0f, 0.5f, 0f);
		this.buffHandle.SetCoverPos(cPos);
	}

	/// <summary>
	/// Creates each UI object only if it is missing, parents it to the canvas root and places it at
	/// the current centre.
	/// </summary>
	public void InitTroopInfoBar(bool isatk)
	{
		if (this.troopInfoBar == null)
		{
			GameObject barObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapShipHealthBar", true)) as GameObject;
			if (barObj != null)
			{
				this.troopInfoBar = barObj.GetComponent<MapShipHealthBar>();
				if (this.troopInfoBar != null)
				{
					this.troopInfoBar.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
					this.troopInfoBar.transform.position = this.troopCenterPos;
				}
			}
		}
		if (this.hpInfoAnim == null)
		{
			GameObject animObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMeasture", true)) as GameObject;
			if (animObj != null)
			{
				this.hpInfoAnim = animObj.GetComponent<MapBattleMeasture>();
				if (this.hpInfoAnim != null)
				{
					this.hpInfoAnim.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
					this.hpInfoAnim.transform.position = this.troopCenterPos;
				}
			}
		}
	}

	public void SetTroopInfoBar()
	{
	}

	/// <summary>
	/// Runs once per spawn, because isInitTroopInfo blocks later calls until OnSpawn clears it.
	/// Joker boxes get no bar at all.
	/// </summary>
	public void SetTroopPlayerInfo(string pName, int pIcon, bool isAtk, int owner)
	{
		if (this.IsJokerBox())
		{
			return;
		}
		if (!this.isInitTroopInfo)
		{
			if (this.troopInfoBar == null || this.hpInfoAnim == null)
			{
				this.InitTroopInfoBar(isAtk);
			}
			this.playerName = pName;
			this.icon = pIcon;
			// isAttack is set here, so every attack-only branch elsewhere depends on this call
			// having run.
			this.isAttack = isAtk;
			this.troopInfoBar.SetPlayerName(this.playerName);
			this.troopInfoBar.SetHpBar(owner);
			this.troopInfoBar.SetUnionIcon(this.icon);
			this.isInitTroopInfo = true;
		}
	}

	/// <summary>
	/// Tower, relic, NPCDepotB and world boss defenders hide the name part of the bar; attackers
	/// keep it.
	/// </summary>
	public void SetNameBarVisable()
	{
		if (this.troopInfoBar == null || this.isAttack)
		{
			return;
		}
		if (this.IsTower() || this.IsRelic() || this.IsNPCDepotB() || this.IsWorldBoss())
		{
			this.troopInfoBar.SetNameBarVisable(false);
		}
	}

	/// <summary>
	/// Opens a 10 second tracking window for UpdateInfoBarMove. off needs an entry for every slot
	/// index or map position that the anchor can report.
	/// </summary>
	public void SetTroopInfoBarMove(Vector3[] off, float rot, Vector3 centerPos)
	{
		this.posOff = off;
		this.moveTime = 10f;
		this.rotate = rot;
		Quaternion rotation = Quaternion.Euler(0f, this.rotate, 0f);
		this.centerPosOff = rotation * centerPos;
	}

	public void SetShipGroupCurHp(long hp, long atkHp, int pos)
	{
		this.sgCurHp[pos] = hp;
		this.sgBeAtkHp[pos] = atkHp;
	}

	public void SetMotherShipCurHp(long hp, long atkHp, int msID)
	{
		int msIndex = this.GetMSIndexByMSID(msID, false);
		this.msCurHp[msIndex] = hp;
		this.msBeAtkHp[msIndex] = atkHp;
	}

	public void SetTroopMaxHp(long hp)
	{
		this.maxHp = hp;
	}

	public void SetTroopCurHp(long hp)
	{
		this.defCurHp = hp;
	}

	/// <summary>
	/// Sets the bar fill to current hit points over maxHp. Example: 300 of 1200 gives 0.25. Set
	/// maxHp first; with zero, the float division gives infinity or NaN instead of throwing.
	/// </summary>
	public void SetTroopHpPerInFirst()
	{
		if (!this.IsNeedShowInfoBar())
		{
			this.SetTroopInfoVisable(false);
			return;
		}
		long curHpInfo = this.GetCurHpInfo();
		float per = (float)curHpInfo / (float)this.maxHp;
		if (this.troopInfoBar != null && this.hpInfoAnim != null)
		{
			this.troopInfoBar.SetHpPer(per);
		}
	}

	/// <summary>
	/// Attackers and passive-update troops sum all six slots; other defenders use defCurHp.
	/// Example: groups 100, 0, 50, 0 and ships 200, 0 give 350.
	/// </summary>
	public long GetCurHpInfo()
	{
		long total = 0L;
		if (this.isAttack || this.m_isPassiveUpdate)
		{
			total = 0L;
			for (int i = 0; i < this.sgCurHp.Length; i++)
			{
				total += this.sgCurHp[i];
			}
			for (int j = 0; j < this.msCurHp.Length; j++)
			{
				total += this.msCurHp[j];
			}
		}
		else
		{
			total = this.defCurHp;
		}
		return total;
	}

	/// <summary>
	/// Picks its source like GetCurHpInfo, but also totals the attacked hit points and passes both
	/// totals to combat.
	/// </summary>
	public void GenHpInfo()
	{
		long atkHp = 0L;
		if (this.isAttack || this.m_isPassiveUpdate)
		{
			this.curHp = 0L;
			for (int i = 0; i < this.sgCurHp.Length; i++)
			{
				this.curHp += this.sgCurHp[i];
				atkHp += this.sgBeAtkHp[i];
			}
			for (int j = 0; j < this.msCurHp.Length; j++)
			{
				this.curHp += this.msCurHp[j];
				atkHp += this.msBeAtkHp[j];
			}
			// A zero attacked total falls back to the current hit points.
			if (atkHp == 0L)
			{
				atkHp = this.curHp;
			}
		}
		else
		{
			this.curHp = this.defCurHp;
			atkHp = this.defAtkHp;
			if (atkHp == 0L)
			{
				atkHp = this.curHp;
			}
		}
		if (this.combat != null)
		{
			this.combat.setHP(this.curHp, this.maxHp, 0, atkHp);
		}
	}

	/// <summary>
	/// Every point type except the joker box shows the bar.
	/// </summary>
	private bool IsNeedShowInfoBar()
	{
		return !this.IsJokerBox();
	}

	public void SetShowHpAnim(float per, long hpLost)
	{
		if (!this.IsNeedShowInfoBar())
		{
			this.SetTroopInfoVisable(false);
			return;
		}
		if (this.troopInfoBar != null && this.hpInfoAnim != null)
		{
			this.troopInfoBar.SetHpPer(per);
			this.hpInfoAnim.SetHpInfo(hpLost, false);
		}
	}

	/// <summary>
	/// Defenders are scaled by point type, then the HP number gets a further factor of 1.5. Only
	/// one point type can match, so at most one factor applies. Example: scale 1 on a tower with
	/// m_towerType 2 gives 2.5 for the bar and 3.75 for the number.
	/// </summary>
	public void SetTroopInfoScale(float scale)
	{
		if (this.troopInfoBar != null && this.hpInfoAnim != null)
		{
			if (!this.isAttack)
			{
				if (this.IsTower())
				{
					if (this.m_towerType > 3)
					{
						scale *= 3f;
					}
					else
					{
						scale *= 2.5f;
					}
				}
				if (this.IsRelic())
				{
					scale *= 2f;
				}
				if (this.IsNPCDepotB())
				{
					scale *= 2f;
				}
				if (this.IsWorldBoss())
				{
					scale *= 2f;
				}
			}
			this.troopInfoBar.transform.localScale = new Vector3(scale, scale, scale);
			float animScale = scale * 1.5f;
			this.hpInfoAnim.transform.localScale = new Vector3(animScale, animScale, animScale);
		}
	}

	/// <summary>
	/// For attackers only, and only once: spawns an empty troop under this one with a single fake
	/// aircraft group in slot 0, placed part of the way from this transform toward the centre.
	/// </summary>
	public void CreateFakeAtkTroop()
	{
		if (!this.isAttack)
		{
			return;
		}
		if (this.fakeTroop == null)
		{
			this.fakeTroop = PoolManager.Spawn("FVEmptyTroopGroup", false).GetComponent<FVEmptyTroopGroupHandle>();
			this.fakeTroop.transform.position = base.transform.position;
			this.fakeTroop.transform.parent = base.transform;
			FVShipGroupHandle fakeGroup = null;
			fakeGroup = FVBattleConfig.getBattleBoatGroupByBoatType(UVAnimBoatType.aircraft, false, UVAnimUseType.Normal).GetComponent<FVShipGroupHandle>();
			fakeGroup.m_display.m_isFake = true;
			long[] boatData = new long[]
			{
				0L,
				1L,
				0L,
				0L,
				0L,
				0L,
				0L,
				0L,
				0L,
				0L
			};
			fakeGroup.m_display.InitDisplayData(boatData, 1L);
			this.fakeTroop.SetShipGroupByPos(0, fakeGroup, 0L);
			fakeGroup.transform.parent = this.fakeTroop.transform;
			float offRate = 0.2f;
			if (this.m_towerType > 3)
			{
				offRate = 0.3f;
			}
			// Example: offRate 0.2 with the transform at (0,0,0) and the centre at (10,0,0) places
			// the group at (2,0,0); tower types above 3 use 0.3.
			fakeGroup.transform.position = base.transform.position + (this.troopCenterPos - base.transform.position) * offRate;
			this.fakeTroopPos = fakeGroup.transform.position;
			fakeGroup.m_display.StartAttack();
		}
	}

	/// <summary>
	/// The choice is fixed, not random. With isFirstMShip, the first live mother ship wins;
	/// otherwise the first live ship group, then the first mother ship, then the centre with index
	/// -1. index is a group slot (0 to 3) or a ship slot (0 or 1), depending on which was found.
	/// </summary>
	public Vector3 GetRandomTroopTarget(out int index, bool isFirstMShip = false)
	{
		int firstMsIndex = -1;
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				firstMsIndex = i;
				break;
			}
		}
		if (isFirstMShip && firstMsIndex != -1)
		{
			index = firstMsIndex;
			return this.mShip[firstMsIndex].transform.position;
		}
		for (int j = 0; j < this.shipGroup.Length; j++)
		{
			if (this.shipGroup[j] != null)
			{
				index = j;
				return this.shipGroup[j].m_display.m_centerObj.position;
			}
		}
		if (firstMsIndex != -1)
		{
			index = firstMsIndex;
			return this.mShip[firstMsIndex].transform.position;
		}
		index = -1;
		return this.troopCenterPos;
	}

	/// <summary>
	/// Group slots come before mother ships. For a mother ship, pos is its map position from
	/// GetMsPos, not its slot index; pos stays -1 only when no ship is left.
	/// </summary>
	public Vector3 GetRandomGroupPos(out int pos)
	{
		pos = -1;
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				pos = i;
				return this.shipGroup[i].m_display.m_centerObj.position;
			}
		}
		for (int j = 0; j < this.mShip.Length; j++)
		{
			if (this.mShip[j] != null)
			{
				pos = this.mShip[j].GetMsPos();
				return this.mShip[j].transform.position;
			}
		}
		return this.troopCenterPos;
	}

	/// <summary>
	/// Skipped under passive update or when there is no map battle field.
	/// </summary>
	public void DestroyThisTroop()
	{
		if (!this.m_isPassiveUpdate && this.battleField != null)
		{
			this.battleField.RemoveTroopFromBattle(this.troopID);
		}
	}

	/// <summary>
	/// Clears the targets of every shooter the troop owns, resets the combat heal tally and drops
	/// the miss and batched-number state.
	/// </summary>
	public void ClearTroopTarget()
	{
		this.ClearShipGroupTarget();
		this.ClearMSTarget();
		this.combat.ResetHpAdd();
		this.isShowMiss = false;
		this.isNeedShowMiss = false;
		this.m_missShowTime = this.MISSTIME;
		this.ResetRoundInfo();
		if (this.fakeTroop != null)
		{
			this.fakeTroop.ClearTargets();
		}
		if (this.relicDefend != null)
		{
			this.relicDefend.ClearTargets();
		}
		if (this.worldBossDefend != null)
		{
			this.worldBossDefend.ClearTargets();
		}
	}

	/// <summary>
	/// Discards batched damage and heal without showing them.
	/// </summary>
	public void ResetRoundInfo()
	{
		this.isShowMiss = false;
		this.isNeedShowMiss = false;
		this.m_missShowTime = this.MISSTIME;
		this.m_delAllHp = 0L;
		this.m_addAllHp = 0L;
	}

	public void ClearShipGroupTarget()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				this.shipGroup[i].ClearTargets();
			}
		}
	}

	public void ClearMSTarget()
	{
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				this.mShip[i].ClearTargets();
			}
		}
	}

	/// <summary>
	/// Starts every shooter, aims the fake group at the troop centre and arms the equipment delay.
	/// The equipment weapons start later, in UpdateMSEquDelayAttack.
	/// </summary>
	public void SetTroopAttack()
	{
		this.SetShipGroupAttack();
		this.SetMSAttack();
		if (this.fakeTroop != null)
		{
			FVShipGroupHandle shipGroupByPos = this.fakeTroop.GetShipGroupByPos(0);
			shipGroupByPos.m_display.AddShootTarget(this.troopCenterPos, this, 1f, 0.5f);
			shipGroupByPos.m_display.SetShootTarget();
			shipGroupByPos.m_display.StartAttack();
		}
		if (this.relicDefend != null)
		{
			this.relicDefend.m_shoot.StartAttack();
		}
		if (this.worldBossDefend != null)
		{
			this.worldBossDefend.m_shoot.StartAttack();
		}
		for (int i = 0; i < this.cityTowerDefends.Length; i++)
		{
			if (this.cityTowerDefends[i] != null)
			{
				this.cityTowerDefends[i].m_shoot.StartAttack();
			}
		}
		this.m_equDelayTime = this.EQU_DELAY_TIME;
	}

	/// <summary>
	/// A ship's weapons start only when it can cast and is not moving; a ship with no move
	/// component counts as still. Otherwise its weapon targets are cleared.
	/// </summary>
	public void SetMSWeaponAttack()
	{
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				if (this.mShip[i].CanCastSkill() && (this.mShip[i].m_move == null || !this.mShip[i].m_move.IsMoving))
				{
					this.mShip[i].m_weapon.StartAttack();
					if (this.mShip[i].m_weaponTemp != null)
					{
						this.mShip[i].m_weaponTemp.StartAttack();
					}
				}
				else
				{
					this.mShip[i].m_weapon.ClearTargets();
					if (this.mShip[i].m_weaponTemp != null)
					{
						this.mShip[i].m_weaponTemp.ClearTargets();
					}
				}
			}
		}
	}

	/// <summary>
	/// Groups that cannot attack also stop their display's attack.
	/// </summary>
	public void SetShipGroupAttack()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				if (this.shipGroup[i].GetCanAtK())
				{
					this.shipGroup[i].m_display.SetShootTarget();
				}
				else
				{
					this.shipGroup[i].ClearTargets();
					this.shipGroup[i].m_display.AttackStop();
				}
			}
		}
	}

	/// <summary>
	/// Walks the ship-group slots with the same rule as SetShipGroupAttack.
	/// </summary>
	public void SetCityTowersAttack()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				if (this.shipGroup[i].GetCanAtK())
				{
					this.shipGroup[i].m_display.SetShootTarget();
				}
				else
				{
					this.shipGroup[i].ClearTargets();
					this.shipGroup[i].m_display.AttackStop();
				}
			}
		}
	}

	public void SetMSAttack()
	{
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				if (this.mShip[i].GetCanAtK())
				{
					this.mShip[i].m_shoot.StartAttack();
				}
				else
				{
					this.mShip[i].m_shoot.ClearTargets();
				}
			}
		}
	}

	/// <summary>
	/// The skill is cast only if the handle's object is active. isNeedHide skips the skill
	/// animation but not the cast.
	/// </summary>
	public void SetMSCastSkill(long skillID, bool isAttack, int msID, bool isNeedHide)
	{
		FVMotherShipHandle castHandle = this.GetMSCastSkillHandle(isAttack, msID);
		if (castHandle == null)
		{
			return;
		}
		if (castHandle.gameObject.activeSelf)
		{
			if (!isNeedHide)
			{
				castHandle.SetShowSkillAnim(skillID);
			}
			castHandle.m_skill.CastSkill(FVBattleConfig.GetSkillTypeBySkillID(skillID));
		}
	}

	public void SetMSDead(int msID)
	{
		// Removing the msPosInfo entry frees the slot index. The next new msID then gets the
		// lowest free slot index.
		int msIndex = this.GetMSIndexByMSID(msID, false);
		if (this.mShip[msIndex] != null && this.mShip[msIndex].m_msID == msID)
		{
			// The effect is a separate instance destroyed after 2.5 seconds, so it outlives the
			// ship that goes back to the pool.
			GameObject deadEffect = UnityEngine.Object.Instantiate(this.m_deadParticle) as GameObject;
			deadEffect.transform.position = this.mShip[msIndex].transform.position;
			deadEffect.transform.localScale = new Vector3(2f, 2f, 2f);
			UnityEngine.Object.Destroy(deadEffect, 2.5f);
			PoolManager.Despawn(this.mShip[msIndex].gameObject);
			this.mShip[msIndex] = null;
			this.msPosInfo.Remove(msID);
		}
	}

	/// <summary>
	/// Reports to whichever battle field is set, with the map battle field taking precedence.
	/// </summary>
	public void SetTroopDead()
	{
		if (this.battleField != null)
		{
			this.battleField.SetTroopDead(this.troopID, this.isAttack);
		}
		else if (this.battleFieldChapter != null)
		{
			this.battleFieldChapter.SetTroopDead(this.troopID, this.isAttack);
		}
		// Under passive update with troopID 100, Lua also receives a zero hit point value along
		// with maxHp.
		if (this.m_isPassiveUpdate && this.troopID == 100L)
		{
			LuaOnChapterBattleHpInfoChange luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnChapterBattleHpInfoChange>(LuaMessageID.OnChapterBattleHpInfoChange);
			if (luaFunction != null)
			{
				luaFunction(this.isAttack, 0L, this.maxHp);
			}
		}
	}

	public void SetTroopPause()
	{
	}

	/// <summary>
	/// Reads msPosInfo directly, so an msID missing from the map exits here instead of falling to
	/// slot 0.
	/// </summary>
	public override void UpdateSpecial()
	{
		if (this.m_specialMSID == -1)
		{
			return;
		}
		int msindex = -1;
		if (!this.msPosInfo.TryGetValue(this.m_specialMSID, out msindex))
		{
			return;
		}
		if (msindex >= 0 && msindex < this.mShip.Length && this.mShip[msindex] != null)
		{
			this.mShip[msindex].SelfUpdate();
		}
	}

	/// <summary>
	/// Damage is always shown as a negative amount; a positive input is negated.
	/// </summary>
	public void SetShowSkillHpAnim(long delHp)
	{
		if (this.hpSkillInfoAnim != null)
		{
			if (delHp > 0L)
			{
				delHp = 0L - delHp;
			}
			this.hpSkillInfoAnim.SetHpInfo(delHp, true);
		}
	}

	public void SetTroopBuffsShow(int coverType = 0)
	{
		this.buffHandle.SetTroopBuffsShow(coverType);
	}

	/// <summary>
	/// Forwards one buff ID to every live ship group and mother ship.
	/// </summary>
	public void CheckShipGroupBuffsShow(int buffID)
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				this.shipGroup[i].CheckShowBuffs(buffID);
			}
		}
		for (int j = 0; j < this.mShip.Length; j++)
		{
			if (this.mShip[j] != null)
			{
				this.mShip[j].CheckShowBuffs(buffID);
			}
		}
	}

	/// <summary>
	/// Only a flag value of 1 counts. Indexes 0 and 1 map to fixed buff IDs, and flags at other
	/// indexes are ignored.
	/// </summary>
	public void CheckShipGroupSelfBuffsShow(int[] buffIDs)
	{
		for (int i = 0; i < buffIDs.Length; i++)
		{
			if (buffIDs[i] == 1)
			{
				int buffID = -1;
				if (i == 0)
				{
					buffID = 10;
				}
				else if (i == 1)
				{
					buffID = 30;
				}
				if (buffID != -1)
				{
					this.CheckShipGroupBuffsShow(buffID);
				}
			}
		}
	}

	/// <summary>
	/// A set flag at index 0, 1, 4, 6 or 7 maps to the buff ID listed; a set flag at any other
	/// index forwards buff ID 0.
	/// </summary>
	public void CheckShipGroupBuffsShow(int[] buffIDs)
	{
		for (int i = 0; i < buffIDs.Length; i++)
		{
			if (buffIDs[i] == 1)
			{
				int buffID = 0;
				if (i == 0)
				{
					buffID = 10;
				}
				else if (i == 1)
				{
					buffID = 17;
				}
				else if (i == 6)
				{
					buffID = 27;
				}
				else if (i == 4)
				{
					buffID = 29;
				}
				else if (i == 7)
				{
					buffID = 31;
				}
				this.CheckShipGroupBuffsShow(buffID);
			}
		}
	}

	/// <summary>
	/// Skipped in the offline tutorial and while Lua reports the quest step named by
	/// SA_FTEStep.FTELanding. Otherwise only the first live mother ship checks its equipment
	/// shield.
	/// </summary>
	public void CheckShipGroupEquShieldBuffsShow()
	{
		if (TutorialMgr.getInstance().IsTutorialOffLine())
		{
			return;
		}
		LuaFTEIsInQuest luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaFTEIsInQuest>(LuaMessageID.FTEIsInQuest);
		if (luaFunction != null && luaFunction(InvokeLua.Instance.GetLuaConst("SA_FTEStep.FTELanding")))
		{
			return;
		}
		for (int i = 0; i < this.mShip.Length; i++)
		{
			if (this.mShip[i] != null)
			{
				this.mShip[i].CheckMSEquShieldShow();
				break;
			}
		}
	}

	/// <summary>
	/// groupIndex -1 means the troop-level number, 0 to 3 a ship-group slot, and 4 or more an msID.
	/// On the troop-level path, a number is shown at once, folding in any batch, when more than
	/// MIN_TIME_INTERVAL has passed; otherwise the heal is batched for UpdateAddHpAnimShow.
	/// Example: heals of 50 at 0.3 s and 70 at 0.8 s batch to 120, shown when the timer reaches
	/// 2.0.
	/// </summary>
	public void ShowAddHpInfo(int groupIndex, long addHp, int showNum = 1, float showTime = 0f)
	{
		if (!this.IsNeedShowInfoBar())
		{
			this.SetTroopInfoVisable(false);
			return;
		}
		if (this.m_isNeedHide)
		{
			groupIndex = -1;
		}
		if (groupIndex == -1)
		{
			if (this.m_showAddHpTimeInterval > this.MIN_TIME_INTERVAL)
			{
				long hp = addHp + this.m_addAllHp;
				float x = UnityEngine.Random.Range(-0.2f, 0.2f);
				float z = UnityEngine.Random.Range(-0.2f, 0.2f);
				this.CreatAddHpAnim(hp, this.troopCenterPos + new Vector3(x, 0.3f, z));
				this.m_addAllHp = 0L;
				this.m_showAddHpTimeInterval = 0f;
			}
			else
			{
				this.m_addAllHp += addHp;
			}
		}
		else if (groupIndex >= 4)
		{
			FVMotherShipHandle ms = this.GetMSByMSID(groupIndex);
			if (ms != null)
			{
				ms.ShowAddHpInfo(addHp, showNum, showTime);
			}
		}
		else if (this.shipGroup[groupIndex] != null)
		{
			this.shipGroup[groupIndex].ShowAddHpInfo(addHp, showNum, showTime);
		}
	}

	/// <summary>
	/// Routes damage the same way as ShowAddHpInfo, with m_delAllHp as the batch and
	/// UpdateSkillHpAnimShow as the flush.
	/// </summary>
	public void ShowSkillHpInfo(int groupIndex, long delHp, int showNum = 1, float showTime = 0f)
	{
		if (this.m_isNeedHide)
		{
			groupIndex = -1;
		}
		if (groupIndex == -1)
		{
			if (this.m_showHpTimeInterval > this.MIN_TIME_INTERVAL)
			{
				long hp = delHp + this.m_delAllHp;
				float x = UnityEngine.Random.Range(-0.2f, 0.2f);
				float z = UnityEngine.Random.Range(-0.2f, 0.2f);
				this.CreatSkillHpAnim(hp, this.troopCenterPos + new Vector3(x, 0.3f, z));
				this.m_delAllHp = 0L;
				this.m_showHpTimeInterval = 0f;
			}
			else
			{
				this.m_delAllHp += delHp;
			}
		}
		else if (groupIndex >= 4)
		{
			FVMotherShipHandle ms = this.GetMSByMSID(groupIndex);
			if (ms != null)
			{
				ms.ShowSkillHpInfo(delHp, showNum, showTime);
			}
		}
		else if (this.shipGroup[groupIndex] != null)
		{
			this.shipGroup[groupIndex].ShowSkillHpInfo(delHp, showNum, showTime);
		}
	}

	/// <summary>
	/// A zero amount creates nothing. A relic's number is enlarged 2.5 times, and positive damage
	/// is negated for display.
	/// </summary>
	public void CreatSkillHpAnim(long hp, Vector3 pos)
	{
		if (hp == 0L)
		{
			return;
		}
		GameObject animObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMeastureSkill", true)) as GameObject;
		MapBattleMeastureSkill component = animObj.GetComponent<MapBattleMeastureSkill>();
		component.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
		component.transform.position = pos;
		if (this.IsRelic())
		{
			component.transform.localScale *= 2.5f;
		}
		if (hp > 0L)
		{
			hp = 0L - hp;
		}
		component.SetHpInfo(hp, true);
	}

	public void SetMissShow(bool isMiss)
	{
		this.isNeedShowMiss = isMiss;
	}

	public void SetAddHp(long hp)
	{
		this.combat.SetHpAdd(hp);
	}

	/// <summary>
	/// Heal numbers keep their sign and use the repair prefab with the same component type.
	/// </summary>
	public void CreatAddHpAnim(long hp, Vector3 pos)
	{
		GameObject animObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing", true)) as GameObject;
		MapBattleMeastureSkill component = animObj.GetComponent<MapBattleMeastureSkill>();
		component.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
		component.transform.position = pos;
		component.SetHpInfo(hp, true);
	}

	/// <summary>
	/// Needs both UI objects; if either is missing, nothing changes, including the hide flags.
	/// </summary>
	public void SetTroopInfoVisable(bool isShow)
	{
		if (this.troopInfoBar != null && this.hpInfoAnim != null)
		{
			this.m_isShow = isShow;
			// m_isNeedHide is the inverse of m_isShow, so a visible bar clears the hide flag.
			this.m_isNeedHide = !isShow;
			this.troopInfoBar.gameObject.SetActive(isShow);
			this.hpInfoAnim.gameObject.SetActive(isShow);
			this.hpInfoAnim.CloseHpAnim();
		}
	}

	public void SetTroopHpVisable(bool isShow)
	{
		if (this.hpInfoAnim != null)
		{
			this.hpInfoAnim.gameObject.SetActive(isShow);
			this.hpInfoAnim.CloseHpAnim();
		}
	}

	/// <summary>
	/// Pushes the current hide flag to every live group and ship. Call it after SetTroopInfoVisable
	/// changes the flag.
	/// </summary>
	public void SetTroopGroupState()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				this.shipGroup[i].m_isNeedHide = this.m_isNeedHide;
			}
		}
		for (int j = 0; j < this.mShip.Length; j++)
		{
			if (this.mShip[j] != null)
			{
				this.mShip[j].m_isNeedHide = this.m_isNeedHide;
			}
		}
	}

	public void SetWorldBossTroopBuffs(int[] buffs)
	{
		if (this.worldBossDefend != null)
		{
			this.worldBossDefend.m_worldBossHandle.SetShowBuff(buffs);
		}
	}

	public void SetRelicsTroopBuffs(int[] buffs)
	{
		if (this.relicDefend != null)
		{
			this.relicDefend.m_relicsHandle.SetShowRelicsBuff(buffs);
		}
	}

	/// <summary>
	/// Reapplies each group's current LOD level to refresh its visibility.
	/// </summary>
	public void RefreshShipGroupLod()
	{
		for (int i = 0; i < this.shipGroup.Length; i++)
		{
			if (this.shipGroup[i] != null)
			{
				FVShipGroupDisplay display = this.shipGroup[i].m_display;
				display.UpdateVisibleByLodLevel(display.m_lodLevel);
			}
		}
	}

	/// <summary>
	/// Defaults to bullets, which pass through energy shields.
	/// </summary>
	public bool GetPoint(Vector3 a, Vector3 b, out Vector3 cc)
	{
		return this.GetPoint(a, b, out cc, MissileType.Bullet);
	}

	/// <summary>
	/// Only one shield counts, by precedence Man, God, Machine, Skill, so a higher shield whose
	/// type is None hides the others. Energy shields let bullets through. Otherwise the shot a to b
	/// is tested against the proLPos to proRPos segment, and cc receives the crossing point.
	/// </summary>
	public bool GetPoint(Vector3 a, Vector3 b, out Vector3 cc, MissileType missileType)
	{
		cc = Vector3.zero;
		if (!this.m_isBeProtectByMan && !this.m_isBeProtectByGod && !this.m_isBeProtectByMachine && !this.m_isBeProtectBySkill)
		{
			return false;
		}
		ShieldType shieldType = ShieldType.None;
		if (this.m_isBeProtectByMan)
		{
			shieldType = this.m_shieldTypeByMan;
		}
		else if (this.m_isBeProtectByGod)
		{
			shieldType = this.m_shieldTypeByGod;
		}
		else if (this.m_isBeProtectByMachine)
		{
			shieldType = this.m_shieldTypeByMachine;
		}
		else if (this.m_isBeProtectBySkill)
		{
			shieldType = this.m_shieldTypeBySkill;
		}
		if (ShieldType.None == shieldType)
		{
			return false;
		}
		if (shieldType == ShieldType.Energy && missileType == MissileType.Bullet)
		{
			return false;
		}
		bool hasIntersection = this.isLineHasIntersection(this.proLPos, this.proRPos, a, b);
		if (hasIntersection)
		{
			cc = this.GetIntersection(this.proLPos, this.proRPos, a, b);
		}
		return hasIntersection;
	}

	/// <summary>
	/// Segment test on the x-z plane, ignoring y. It checks bounding-box overlap, then two straddle
	/// tests on cross products, each allowing a product up to 1E-08 so touching ends count.
	/// Example: (0,0)-(2,2) against (0,2)-(2,0) gives products of -16 in both tests, so the
	/// segments cross.
	/// </summary>
	public bool isLineHasIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
	{
		return Mathf.Min(a1.x, a2.x) <= Mathf.Max(b1.x, b2.x) && Mathf.Min(b1.z, b2.z) <= Mathf.Max(a1.z, a2.z) && Mathf.Min(b1.x, b2.x) <= Mathf.Max(a1.x, a2.x) && Mathf.Min(a1.z, a2.z) <= Mathf.Max(b1.z, b2.z) && (((b1.x - a1.x) * (a2.z - a1.z) - (a2.x - a1.x) * (b1.z - a1.z)) * ((b2.x - a1.x) * (a2.z - a1.z) - (a2.x - a1.x) * (b2.z - a1.z)) <= 1E-08 && ((a1.x - b1.x) * (b2.z - b1.z) - (b2.x - b1.x) * (a1.z - b1.z)) * ((a2.x - b1.x) * (b2.z - b1.z) - (b2.x - b1.x) * (a2.z - b1.z)) <= 1E-08);
	}

	/// <summary>
	/// Assumes the segments do cross; call only after isLineHasIntersection returns true. The split
	/// ratio comes from the areas that b1 and b2 span against a1-&gt;a2. Example: areas 1 and 3
	/// give d = 0.25, a quarter of the way from b1 to b2.
	/// </summary>
	public Vector3 GetIntersection(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2)
	{
		Vector3 rhs = a2 - a1;
		float areaB1 = Vector3.Cross(rhs, b1 - a1).magnitude;
		float areaB2 = Vector3.Cross(rhs, b2 - a1).magnitude;
		// An area of zero means that end lies on the a1 to a2 line, so it is returned as it is.
		if (areaB1 == 0f)
		{
			return b1;
		}
		if (areaB2 == 0f)
		{
			return b2;
		}
		float d = areaB1 / (areaB1 + areaB2);
		return b1 + (b2 - b1) * d;
	}

	/// <summary>
	/// Matches the shield object's rotation to its mother ship's world rotation.
	/// </summary>
	public void SetWeaponBaseProtectRotation(FVMothershipWeaponBase com)
	{
		if (com != null)
		{
			Vector3 eulerAngles = com.m_motherShip.transform.eulerAngles;
			com.SetShieldObjEulerAngles(eulerAngles);
		}
	}

	/// <summary>
	/// Emma maps to the God fields, Human to Man, and any other race to Machine. id indexes a
	/// two-slot weapon array, so it must be 0 or 1. The flag is per race, so clearing one slot
	/// turns that race's protection off even if the other slot still holds a weapon.
	/// </summary>
	public void SetWeaponBaseProtect(bool isBeProtect, EquRace race, FVMothershipWeaponBase com, int id, ShieldType shieldType = ShieldType.None)
	{
		if (isBeProtect)
		{
			this.SetWeaponBaseProtectRotation(com);
		}
		FVMothershipWeaponBase[] raceWeapons;
		if (race == EquRace.Emma)
		{
			this.m_shieldTypeByGod = shieldType;
			this.m_isBeProtectByGod = isBeProtect;
			raceWeapons = this.m_proGodWeapon;
		}
		else if (race == EquRace.Human)
		{
			this.m_shieldTypeByMan = shieldType;
			this.m_isBeProtectByMan = isBeProtect;
			raceWeapons = this.m_proManWeapon;
		}
		else
		{
			this.m_shieldTypeByMachine = shieldType;
			this.m_isBeProtectByMachine = isBeProtect;
			raceWeapons = this.m_proMachineWeapon;
		}
		if (raceWeapons != null)
		{
			raceWeapons[id] = ((!isBeProtect) ? null : com);
		}
	}

	/// <summary>
	/// Uses the same race-to-flag mapping as SetWeaponBaseProtect.
	/// </summary>
	public bool CheckIsBeProtect(EquRace race)
	{
		if (race == EquRace.Emma)
		{
			return this.m_isBeProtectByGod;
		}
		if (race == EquRace.Human)
		{
			return this.m_isBeProtectByMan;
		}
		return this.m_isBeProtectByMachine;
	}

	/// <summary>
	/// These tests read m_pointType; OnSpawn sets it to -1, so all of them return false until a
	/// type is assigned.
	/// </summary>
	public bool IsRelic()
	{
		return this.m_pointType == 17 || this.m_pointType == 18;
	}

	public bool IsJokerBox()
	{
		return this.m_pointType == 29;
	}

	public bool IsTower()
	{
		return this.m_pointType == 4;
	}

	public bool IsNPCDepotB()
	{
		return this.m_pointType == 20;
	}

	public bool IsWorldBoss()
	{
		return this.m_pointType == 24;
	}

	/// <summary>
	/// All three UI objects must exist, because each gameObject is read before TrySetAcitve is
	/// called.
	/// </summary>
	public void SetShowUIBar(bool show)
	{
		GameUtils.TrySetAcitve(this.troopInfoBar.gameObject, show);
		GameUtils.TrySetAcitve(this.hpInfoAnim.gameObject, show);
		GameUtils.TrySetAcitve(this.hpSkillInfoAnim.gameObject, show);
	}

	/// <summary>
	/// radius and height stay as passed unless a world boss defender with a handle fills them in.
	/// </summary>
	public void GetBeAttackPosRadiusAndHeight(ref float radius, ref float height)
	{
		if (this.worldBossDefend != null)
		{
			FVWorldBossDefendHandle worldBossHandle = this.worldBossDefend.m_worldBossHandle;
			if (worldBossHandle != null)
			{
				worldBossHandle.GetBeAttackPosRadiusAndHeight(ref radius, ref height);
			}
		}
	}

	/// <summary>
	/// A defending troop with a world boss defender casts from that defender and ignores msID;
	/// otherwise the msID lookup applies.
	/// </summary>
	public FVMotherShipHandle GetMSCastSkillHandle(bool isAttack, int msID)
	{
		FVMotherShipHandle result;
		if (!isAttack && this.worldBossDefend != null)
		{
			result = this.worldBossDefend;
		}
		else
		{
			result = this.GetMSByMSID(msID);
		}
		return result;
	}

	/// <summary>
	/// GetShowObj picks one of these to choose the buff cover object.
	/// </summary>
	public enum CoverTroopType
	{
		Normal,
		Monster,
		Chapter,
		WorldBoss
	}

	/// <summary>
	/// Passed unchanged to the buff handle's GetShowProCoverObj.
	/// </summary>
	public enum CoverType
	{
		Show,
		Idle,
		Boom
	}
}
