/*
 * Drives a city defence tower's side effects: timed healing ticks, a protective cover effect and
 * popup UI. Awake hooks the pool's spawn and despawn events, and these reset the flags and destroy
 * spawned buff and cover objects so a reused instance starts clean. Each frame, Update runs the
 * heal ticker and then the cover delay. SetRelicsAddHp arms four heal ticks, which UpdateAddHpInfo
 * plays half a second apart through SetAddHp; SetAddHp shows a number popup and passes the amount
 * to the troop handle. SetRelicsProtect either plays an appear effect and schedules the cover, or
 * removes the cover with a burst effect.
 */
using System;
using UnityEngine;

public class FVCityTowerDefendHandle : FVHandleBase
{
	public float MAX_TIME_INTERVAL = 1f;

	public float MIN_TIME_INTERVAL = 0.1f;

	public FVMotherShipShootBase m_shoot;

	public FVMotherShipHandle m_handle;

	public GameObject m_deadParticle;

	public GameObject[] buffs;

	public GameObject[] showBuffs;

	public long m_delAllHp;

	public float m_showHpTimeInterval;

	public bool m_isNeedHide;

	public GameObject proCover;

	public GameObject showProCover;

	public GameObject proCoverShow;

	public float coverShowTime;

	public GameObject proCoverBoom;

	public float m_interval;

	public int m_addHpTime;

	public bool m_isAddHp;

	public bool m_isProtect;

	public bool m_isAddAtk;

	public bool m_isSpeedUp;

	public long m_addHp;

	private void Awake()
	{
		m_type = E_COMPONENT_TYPE.CITYTOWERDEFENDHANDLE;
		cacheTrans = base.transform;
		m_pool.Spawned += OnSpawn;
		m_pool.Despawned += OnDespawn;
		m_passivePauseTime = -1f;
		m_particlePause = false;
		// Fixed capacity of 32 slots; DestroyBuffs walks every slot and destroys only the non-null
		// entries.
		showBuffs = new GameObject[32];
		m_showHpTimeInterval = 0f;
		m_isNeedHide = false;
		m_isAddHp = false;
		m_isProtect = false;
		m_isAddAtk = false;
		m_isSpeedUp = false;
	}

	public override void OnSpawn(object sender, EventArgs e)
	{
		m_showHpTimeInterval = 0f;
		m_isNeedHide = false;
	}

	public override void OnDespawn(object sender, EventArgs e)
	{
		// Restores visibility before the instance goes back to the pool, so that it is visible on
		// its next spawn.
		Common.SetObjectVisible(base.transform, true);
		DestroyBuffs();
		m_showHpTimeInterval = 0f;
		m_addHpTime = 0;
		m_isAddHp = false;
		m_isProtect = false;
		m_isAddAtk = false;
		m_isSpeedUp = false;
	}

	public void OnDestroy()
	{
		// The cover is instantiated without a parent, so it would outlive this object unless it is
		// destroyed here.
		DestroyBuffs();
	}

	public void DestroyBuffs()
	{
		for (int i = 0; i < showBuffs.Length; i++)
		{
			if (showBuffs[i] != null)
			{
				UnityEngine.Object.Destroy(showBuffs[i]);
				showBuffs[i] = null;
			}
		}
		if (showProCover != null)
		{
			UnityEngine.Object.Destroy(showProCover);
			showProCover = null;
		}
	}

	private void Update()
	{
		UpdateAddHpInfo();
		UpdateCoverShowTime();
	}

	public void UpdateAddHpInfo()
	{
		// Healing pauses while the troop's display is hidden, and ticks resume once it is shown
		// again.
		if ((bool)m_handle.m_troopHandle && !m_handle.m_troopHandle.m_isShow)
		{
			return;
		}
		if (m_addHpTime > 0)
		{
			// m_interval starts at -1 from SetRelicsAddHp, so the first tick fires on the first
			// frame; after that it is reset to 0.5. For example, four ticks fire at about 0, 0.5,
			// 1.0 and 1.5 seconds.
			m_interval -= UnityEngine.Time.deltaTime;
			if (m_addHpTime > 0 && m_interval < 0f)
			{
				m_addHpTime--;
				SetAddHp(m_addHp);
			}
			if (m_interval < 0f)
			{
				m_interval = 0.5f;
			}
		}
	}

	private void UpdateCoverShowTime()
	{
		if (coverShowTime > 0f)
		{
			// Counts down the 0.6 s delay armed by SetRelicsProtect. When it crosses zero, the
			// persistent cover is spawned at the tower and the timer is parked at -1, so the cover
			// is spawned once.
			coverShowTime -= UnityEngine.Time.deltaTime;
			if (!(coverShowTime < 0f))
			{
				return;
			}
			showProCover = (UnityEngine.Object.Instantiate(proCover) as GameObject);
			showProCover.transform.position = base.transform.position;
			showProCover.transform.localScale = Vector3.one;
			coverShowTime = -1f;
		}
	}

	public override void ClearTargets()
	{
		// Clears the shooter's targets as well as the per-round damage total.
		if (m_shoot != null)
		{
			m_shoot.ClearTargets();
		}
		ResetRoundInfo();
	}

	public void ResetRoundInfo()
	{
		m_delAllHp = 0L;
	}

	public void CheckShowBuffs(int buffID)
	{
	}

	public void SetBuffsValues(long[] buffsValues)
	{
	}

	public void SetAddHp(long hp)
	{
		// Amounts of zero or less do nothing; otherwise the popup appears at the troop's hp
		// animation point and the heal is applied through the troop handle.
		if (hp > 0)
		{
			float d = UnityEngine.Random.Range(0.01f, 0.1f);
			float d2 = UnityEngine.Random.Range(0.01f, 0.1f);
			CreatAddHpAnim(hp, m_handle.m_troopHandle.hpInfoAnim.transform.position);
			m_handle.m_troopHandle.SetAddHp(hp);
		}
	}

	public void CreatAddHpAnim(long hp, Vector3 pos)
	{
		// Loads the repair popup from the WorldMapUI bundle, parents it to the canvas root, places
		// it at pos and enlarges it 2.5 times.
		GameObject obj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing", true)) as GameObject;
		MapBattleMeastureSkill component = obj.GetComponent<MapBattleMeastureSkill>();
		component.transform.SetParent(GetCanvasRoot().transform);
		component.transform.position = pos;
		component.transform.localScale = component.transform.localScale * 2.5f;
		component.SetHpInfo(hp, true);
	}

	public void SetRelicsAddHp(bool isAdd, long hp)
	{
		// Runs whenever isAdd is true, even when already active, so a repeated call restarts the
		// four ticks. Example: hp 1000 gives four ticks of 250; integer division drops the
		// remainder, so 1003 also gives 250 per tick.
		if (isAdd != m_isAddHp || isAdd)
		{
			m_isAddHp = isAdd;
			m_interval = -1f;
			m_addHpTime = 4;
			m_addHp = hp / m_addHpTime;
		}
	}

	public void SetRelicsProtect(bool isShow)
	{
		// Calls with the same state are ignored, so effects play only when the state changes.
		if (isShow == m_isProtect)
		{
			return;
		}
		m_isProtect = isShow;
		// Without a cover prefab, only the flag changes.
		if (proCover != null)
		{
			if (isShow && showProCover == null)
			{
				// Only the one-second appear effect is spawned now; the cover itself appears 0.6 s
				// later through UpdateCoverShowTime.
				GameObject showEffect = UnityEngine.Object.Instantiate(proCoverShow) as GameObject;
				showEffect.transform.position = base.transform.position;
				showEffect.transform.localScale = Vector3.one;
				UnityEngine.Object.Destroy(showEffect, 1f);
				coverShowTime = 0.6f;
			}
			else if (!isShow && showProCover != null)
			{
				// Turning protection off removes the cover at once and plays a one-second burst
				// effect in its place.
				UnityEngine.Object.Destroy(showProCover);
				showProCover = null;
				GameObject boomEffect = UnityEngine.Object.Instantiate(proCoverBoom) as GameObject;
				boomEffect.transform.position = base.transform.position;
				boomEffect.transform.localScale = Vector3.one;
				UnityEngine.Object.Destroy(boomEffect, 1f);
			}
		}
	}

	public void CreateRelicNpcWakeShow(string txt)
	{
		// Shows a text banner from the WorldMapUI bundle at the troop's hp animation point, scaled
		// like this tower, and removes it after three seconds.
		GameObject obj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "RelicUINpcWakeActive", true)) as GameObject;
		MapUIShipSkillActive component = obj.GetComponent<MapUIShipSkillActive>();
		component.transform.SetParent(GetCanvasRoot().transform);
		component.transform.localScale = base.transform.localScale;
		component.transform.position = m_handle.m_troopHandle.hpInfoAnim.transform.position;
		component.SetRelicNpcWakeShow(txt);
		UnityEngine.Object.Destroy(obj, 3f);
	}
}
