/*
 * Pooled handle for one ship group on the battle field: it runs the group's combat and display
 * components, shows floating damage, heal and miss popups, and keeps buff effects in two parallel
 * 32-slot arrays indexed by buff id. Unity's Update runs the popup timers only while
 * m_isPassiveUpdate is false; otherwise an outside caller must call SelfUpdate, which also ticks
 * m_combat and m_display. Damage and heal amounts go through ShowSkillHpInfo and ShowAddHpInfo,
 * which merge values that arrive too close together and flush what is left later. Pool Spawned and
 * Despawned handlers, hooked in Awake, reset timers and buff state so a reused instance starts
 * clean.
 */
using System;
using UnityEngine;

public class FVShipGroupHandle : FVHandleBase
{
	public FVShipGroupDisplay m_display;

	public FVShipGroupCombatComponent m_combat;

	public FVBattleField m_battleField;

	public LodShipGroup m_lodSG;

	public FVTroopGroupHandle m_handle;

	public int m_pos;

	public GameObject[] showBuffs;

	public int[] curBuffs;

	public long[] bValues;

	public int fireTime;

	public long fireHp;

	public int contDamageTime;

	public long contDamageHp;

	public float m_interval;

	public float buffScale;

	public bool isDizziness;

	private bool isBeLockAttack;

	public bool isNeedShowMiss;

	public bool isShowMiss;

	public float m_missShowTime;

	public long m_delAllHp;

	public float m_showHpTimeInterval;

	public long m_addAllHp;

	public float m_showAddHpTimeInterval;

	public bool m_isNeedHide;

	public float MISSTIME = 1.5f;

	public float MAX_TIME_INTERVAL = 1f;

	public float MIN_TIME_INTERVAL = 0.1f;

	private void Awake()
	{
		m_type = 2;
		cacheTrans = base.transform;
		m_isPassiveUpdate = false;
		m_passivePauseTime = -1f;
		m_particlePause = false;
		// Both arrays have 32 slots and are indexed directly by buff id, so ids must stay below
		// 32.
		showBuffs = new GameObject[32];
		curBuffs = new int[32];
		isShowMiss = false;
		isNeedShowMiss = false;
		m_missShowTime = MISSTIME;
		m_showHpTimeInterval = 0f;
		m_showAddHpTimeInterval = 0f;
		// m_pool must already be assigned when Awake runs, or subscribing to the pool events
		// fails.
		PoolObject pool = m_pool;
		pool.Spawned += new EventHandler(OnSpawn);
		PoolObject pool2 = m_pool;
		pool2.Despawned += new EventHandler(OnDespawn);
		m_isNeedHide = false;
		ResetIsBeLock();
	}

	private void Update()
	{
		// When passive, these timers are driven from SelfUpdate instead, so they never run twice
		// in one frame.
		if (!m_isPassiveUpdate)
		{
			UpdateBuffsShow();
			UpdateMissShow();
			UpdateSkillHpAnimShow();
			UpdateAddHpAnimShow();
		}
	}

	public void SelfUpdate()
	{
		UpdateAllComponent();
		UpdateBuffsShow();
		UpdateMissShow();
		UpdateSkillHpAnimShow();
		UpdateAddHpAnimShow();
	}

	public override void UpdateAllComponent()
	{
		m_combat.SelfUpdate();
		m_display.SelfUpdate();
	}

	/// <summary>
	/// Shows damage-over-time ticks that SetBuffsValues set up. Fire and continuous damage share
	/// m_interval, so both tick on the same frame. Example: bValues[0] = 100 gives fireTime 4 and
	/// fireHp 25. Because m_interval starts at -1, the first tick comes on the next frame and the
	/// rest follow every 0.5 s: four popups of 25. While the group is hidden the countdown stops
	/// instead of skipping ticks.
	/// </summary>
	public void UpdateBuffsShow()
	{
		if (m_isNeedHide)
		{
			return;
		}
		if ((bool)m_handle && !m_handle.m_isShow)
		{
			return;
		}
		if (fireTime > 0 || contDamageTime > 0)
		{
			m_interval -= Time.deltaTime;
			if (fireTime > 0 && m_interval < 0f)
			{
				fireTime--;
				ShowSkillHpInfo(fireHp);
			}
			if (contDamageTime > 0 && m_interval < 0f)
			{
				contDamageTime--;
				ShowSkillHpInfo(contDamageHp);
			}
			// The reset comes after both checks, so one expiry can serve both kinds of damage.
			if (m_interval < 0f)
			{
				m_interval = 0.5f;
			}
		}
	}

	/// <summary>
	/// After SetMissShow(true) this waits MISSTIME (1.5 s) and then sends a zero amount.
	/// CreatSkillHpAnim turns that into a miss label, but only if no damage is waiting to be
	/// merged.
	/// </summary>
	public void UpdateMissShow()
	{
		if (!(m_missShowTime > 0f) || !isNeedShowMiss)
		{
			return;
		}
		m_missShowTime -= Time.deltaTime;
		if (!(m_missShowTime < 0f))
		{
			return;
		}
		isNeedShowMiss = false;
		ShowSkillHpInfo(0L);
		m_missShowTime = MISSTIME;
	}

	/// <summary>
	/// m_showHpTimeInterval stops growing once it reaches MAX_TIME_INTERVAL, so waiting damage is
	/// flushed once per crossing and then the timer rests until the next popup sets it back to
	/// zero.
	/// </summary>
	public void UpdateSkillHpAnimShow()
	{
		if (!(m_showHpTimeInterval < MAX_TIME_INTERVAL))
		{
			return;
		}
		m_showHpTimeInterval += Time.deltaTime;
		if (m_showHpTimeInterval >= MAX_TIME_INTERVAL)
		{
			long delAllHp = m_delAllHp;
			if (delAllHp > 0)
			{
				ShowSkillHpInfo(delAllHp);
				m_delAllHp = 0L;
			}
		}
	}

	public void UpdateAddHpAnimShow()
	{
		if (!(m_showAddHpTimeInterval < MAX_TIME_INTERVAL))
		{
			return;
		}
		m_showAddHpTimeInterval += Time.deltaTime;
		if (m_showAddHpTimeInterval >= MAX_TIME_INTERVAL)
		{
			long addAllHp = m_addAllHp;
			if (addAllHp > 0)
			{
				ShowAddHpInfo(addAllHp);
				m_addAllHp = 0L;
			}
		}
	}

	/// <summary>
	/// Forwards to the display only when the value changes.
	/// </summary>
	public override void SetAllParticlePause(bool b)
	{
		if (b != m_particlePause)
		{
			m_particlePause = b;
			m_display.SetAllParticlePause(b);
		}
	}

	public override void OnSpawn(object sender, EventArgs e)
	{
		ResetIsBeLock();
		m_combat.Init();
		isShowMiss = false;
		isNeedShowMiss = false;
		m_missShowTime = MISSTIME;
		m_showHpTimeInterval = 0f;
		m_showAddHpTimeInterval = 0f;
		fireTime = 0;
		fireHp = 0L;
		contDamageTime = 0;
		contDamageHp = 0L;
		m_isNeedHide = false;
	}

	/// <summary>
	/// ClearTargets also runs ResetRoundInfo, which clears the waiting heal and damage sums and the
	/// miss timer that this method does not reset itself.
	/// </summary>
	public override void OnDespawn(object sender, EventArgs e)
	{
		base.OnDespawn(sender, e);
		m_display.CleanAllBoat();
		ClearTargets();
		DestroyBuffs();
		fireTime = 0;
		fireHp = 0L;
		contDamageTime = 0;
		contDamageHp = 0L;
		isShowMiss = false;
		isNeedShowMiss = false;
		m_showHpTimeInterval = 0f;
		m_showAddHpTimeInterval = 0f;
		m_isNeedHide = false;
	}

	/// <summary>
	/// curBuffs is cleared only for slots that had a live effect. Because SetCurBuffs stores the
	/// caller's array reference, this also writes into that array.
	/// </summary>
	public void DestroyBuffs()
	{
		for (int i = 0; i < showBuffs.Length; i++)
		{
			if ((bool)showBuffs[i])
			{
				UnityEngine.Object.Destroy(showBuffs[i]);
				showBuffs[i] = null;
				curBuffs[i] = 0;
			}
		}
	}

	public void SetCurBuffs(int[] buffType)
	{
		curBuffs = buffType;
	}

	public void ResetIsBeLock()
	{
		isBeLockAttack = false;
	}

	public void CheckIsBeLock()
	{
		isBeLockAttack = CheckIsBeLockShoot(curBuffs);
	}

	/// <summary>
	/// First stores the buff flags and recomputes the attack lock. Then it walks the slots and
	/// destroys effects whose flag is now 0. It creates nothing; CheckShowBuffs does that. Min
	/// stops a short input array from going out of range.
	/// </summary>
	public void SetShipGroupBuffs(int[] buffType)
	{
		SetCurBuffs(buffType);
		CheckIsBeLock();
		for (int i = 0; i < Mathf.Min(buffType.Length, showBuffs.Length); i++)
		{
			GameObject mapFVBattleBuffs = WorldMapMgr.getInstance().GetMapFVBattleBuffs(i);
			if (!(mapFVBattleBuffs != null))
			{
				continue;
			}
			if (buffType[i] == 1)
			{
				if (showBuffs[i] == null)
				{
					continue;
				}
			}
			if (buffType[i] == 0 && (bool)showBuffs[i])
			{
				UnityEngine.Object.Destroy(showBuffs[i]);
				showBuffs[i] = null;
				// Slots 1 and 29 pause the group's particles while shown, so removing them resumes
				// the particles.
				if (i == 1 || i == 29)
				{
					SetAllParticlePause(false);
				}
			}
		}
	}

	public override void ClearTargets()
	{
		m_display.ClearShootTarget();
		ResetRoundInfo();
	}

	public void ResetRoundInfo()
	{
		isShowMiss = false;
		isNeedShowMiss = false;
		m_missShowTime = MISSTIME;
		m_delAllHp = 0L;
		m_addAllHp = 0L;
	}

	/// <summary>
	/// Returns false while CheckIsBeLockShoot found a locking buff in curBuffs.
	/// </summary>
	public bool GetCanAtK()
	{
		return !isBeLockAttack;
	}

	/// <summary>
	/// Creates an effect lazily, and only when curBuffs marks it active, no object exists yet, and
	/// a prefab is available. Only negative ids are rejected; an id of 32 or more would index past
	/// the arrays.
	/// </summary>
	public void CheckShowBuffs(int buffID)
	{
		if (buffID < 0)
		{
			return;
		}
		GameObject mapFVBattleBuffs = WorldMapMgr.getInstance().GetMapFVBattleBuffs(buffID);
		if (curBuffs[buffID] == 1 && showBuffs[buffID] == null && mapFVBattleBuffs != null)
		{
			showBuffs[buffID] = (UnityEngine.Object.Instantiate(mapFVBattleBuffs) as GameObject);
			showBuffs[buffID].transform.parent = m_display.m_centerObj;
			showBuffs[buffID].transform.position = m_display.m_centerObj.position + new Vector3(0f, 0.3f, 0f);
			// Slots 1 and 29 sit at the centre, not 0.3 above it, are scaled by buffScale, and
			// pause the group's particles.
			if (buffID == 1 || buffID == 29)
			{
				SetAllParticlePause(true);
				showBuffs[buffID].transform.position = m_display.m_centerObj.position;
				showBuffs[buffID].transform.localScale = new Vector3(buffScale, buffScale, buffScale);
			}
		}
	}

	/// <summary>
	/// Merges heals that come within MIN_TIME_INTERVAL of the last popup. Example: the timer is at
	/// 0.5 s, 20 is waiting and addHp is 50, so a popup of 70 appears and the timer restarts. A
	/// call 0.05 s later adds to m_addAllHp, and UpdateAddHpAnimShow flushes it after
	/// MAX_TIME_INTERVAL.
	/// </summary>
	public void ShowAddHpInfo(long addHp, int showNum = 1, float showTime = 0f)
	{
		if (m_showAddHpTimeInterval > MIN_TIME_INTERVAL)
		{
			long totalHp = addHp + m_addAllHp;
			float x = UnityEngine.Random.Range(-0.2f, 0.2f);
			float z = UnityEngine.Random.Range(-0.2f, 0.2f);
			CreatAddHpAnim(totalHp, m_display.m_centerObj.position + new Vector3(x, 0.3f, z));
			m_addAllHp = 0L;
			m_showAddHpTimeInterval = 0f;
		}
		else
		{
			m_addAllHp += addHp;
		}
	}

	/// <summary>
	/// Works the same way as ShowAddHpInfo, but positive totals are negated so the popup reads as a
	/// loss: 30 waiting plus 10 shows -40. The x/z jitter of ±0.2 keeps stacked popups apart.
	/// </summary>
	public void ShowSkillHpInfo(long delHp, int showNum = 1, float showTime = 0f)
	{
		if (m_showHpTimeInterval > MIN_TIME_INTERVAL)
		{
			long totalHp = delHp + m_delAllHp;
			float x = UnityEngine.Random.Range(-0.2f, 0.2f);
			float z = UnityEngine.Random.Range(-0.2f, 0.2f);
			if (totalHp > 0)
			{
				totalHp = 0 - totalHp;
			}
			CreatSkillHpAnim(totalHp, m_display.m_centerObj.position + new Vector3(x, 0.3f, z));
			m_delAllHp = 0L;
			m_showHpTimeInterval = 0f;
		}
		else
		{
			m_delAllHp += delHp;
		}
	}

	public void CreatAddHpAnim(long hp, Vector3 pos)
	{
		GameObject obj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing", true)) as GameObject;
		MapBattleMeastureSkill component = obj.GetComponent<MapBattleMeastureSkill>();
		component.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
		component.transform.position = pos;
		component.SetHpInfo(hp, true);
	}

	/// <summary>
	/// A nonzero amount gives a damage popup. Zero gives a miss label, at most once per round
	/// (isShowMiss is cleared by ResetRoundInfo and on spawn), and only when CheckIsMiss agrees.
	/// </summary>
	public void CreatSkillHpAnim(long hp, Vector3 pos)
	{
		if ((bool)m_handle && !m_handle.m_isShow)
		{
			return;
		}
		if (hp != 0L)
		{
			GameObject obj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMeastureSkill", true)) as GameObject;
			MapBattleMeastureSkill component = obj.GetComponent<MapBattleMeastureSkill>();
			component.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
			component.transform.position = pos;
			component.SetHpInfo(hp, true);
			return;
		}
		if (!isShowMiss && CheckIsMiss())
		{
			isShowMiss = true;
			GameObject missObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleMiss", true)) as GameObject;
			MapBattleMeastureSkill missLabel = missObj.GetComponent<MapBattleMeastureSkill>();
			missLabel.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
			missLabel.transform.position = pos;
			missLabel.SetHpInfo(0L, true);
		}
	}

	/// <summary>
	/// Returns false in the offline tutorial; otherwise true when slot 3 or slot 28 is active.
	/// curBuffs needs at least 29 entries.
	/// </summary>
	public bool CheckIsMiss()
	{
		if (TutorialMgr.getInstance().IsTutorialOffLine())
		{
			return false;
		}
		return curBuffs[3] == 1 || curBuffs[28] == 1;
	}

	/// <summary>
	/// Needs at least five entries. Values above 2 are split into four ticks by integer division,
	/// so 10 gives ticks of 2 and the remainder of 2 is never shown. The -1 interval makes the
	/// first tick fire on the next UpdateBuffsShow.
	/// </summary>
	public void SetBuffsValues(long[] buffsValues)
	{
		bValues = buffsValues;
		if (bValues[0] > 2)
		{
			fireTime = 4;
			fireHp = bValues[0] / fireTime;
			m_interval = -1f;
		}
		if (bValues[4] > 2)
		{
			contDamageTime = 4;
			contDamageHp = bValues[4] / contDamageTime;
			m_interval = -1f;
		}
	}

	public void SetMissShow(bool isMiss)
	{
		isNeedShowMiss = isMiss;
	}

	/// <summary>
	/// Does nothing when the group has no troop handle.
	/// </summary>
	public void RemoveShipGroupFromTroop()
	{
		if ((bool)m_handle)
		{
			m_handle.RemoveShipGroupByPos(m_pos);
		}
	}
}
