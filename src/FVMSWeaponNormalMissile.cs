/*
 * Drives one mother-ship missile weapon: each interval UpdateAttack plays the launch particle and
 * arms a delay, and when UpdateAttackDelay sees that delay run out, PlayDelayShoot spawns one
 * pooled missile. Targets are taken from the last index down, using m_showTimes as the index, and
 * the weapon component is told EndAttack once both the shot counter and that index run out. With
 * m_hasMiddlePos the missile first drops to height 0 under the shoot point, then flies a second
 * track to the target and passes ShowWater along to switch on the splash object. Update and
 * SelfUpdate both tick the same two timers, and SelfUpdate also updates the shoot-object buffer.
 */
using UnityEngine;

public class FVMSWeaponNormalMissile : FVMotherShipShootBase
{					
	public float m_delayShoot;
	public float m_delayT;

	public GameObject m_moveObjPrefab;
	public GameObject m_moveObj;

	public int[] m_targetBuffs;

	public FVMothershipWeaponBase m_weaponCom;

	public float m_showInterval;
	public MissileType m_missileType;

	public bool m_hasMiddlePos;
	public GameObject m_waterObjPrefab;
	/// <summary>
	/// Child splash object built in Awake; it is null when no prefab is set, which SetShowWater
	/// checks before using it.
	/// </summary>
	GameObject m_waterObj;
	
	/// <summary>
	/// Local offset that SetShowWater(bool) gives the splash, a little below this object's pivot.
	/// </summary>
	static public Vector3 waterPos = new Vector3(0, -0.2f, 0);
	
	public override MissileType missileType
	{
		get
		{
			return m_missileType;
		}
	}

	void Awake()
	{			
		InitShootObjBuffSize(15);
		InitAllShootParticle();
		m_waterObj = InitEffectObj(m_waterObjPrefab, Vector3.zero);
		m_moveObj = InitEffectObj(m_moveObjPrefab, Vector3.zero);
	}
	
	/// <summary>
	/// Instantiates the prefab as a hidden child at localPos and returns it, or returns null for a
	/// null prefab.
	/// </summary>
	public GameObject InitEffectObj(GameObject prefab, Vector3 localPos)
	{
		if(prefab == null)
			return null;
		
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.parent = transform;
		go.transform.localPosition = localPos;
		go.SetActive(false);
		
		return go;
	}
		
	public void Init()
	{	
		m_atkNum = 0; 
		m_delayT = -1;
	}
	
	public void UpdateAttack()
	{		
		// StartNewAttack sets a 0.5 s pause that runs here before the next round's shots start;
		// StartAttack sets no pause.
		if(m_showInterval > 0)
		{
			m_showInterval -= Time.deltaTime;
			return;
		}

		if(m_atkNum <= 0)
		{
			return;
		}
		else
		{
			m_t += Time.deltaTime;
			if(m_t > m_interval)
			{
				m_t = 0;
				--m_atkNum;		
				// Each shot rearms the delay, overwriting any value still pending; the missile
				// itself is spawned by PlayDelayShoot when it expires.
				m_delayT = m_delayShoot;
				PlayAttack();
			}
		}					

		//新一轮射击开始
		if(m_atkNum <= 0 && m_showTimes > 0)
			StartNewAttack();
	}
	
	public void UpdateAttackDelay()
	{
		if(m_delayT < 0)
		{
			return;
		}
		else
		{
			m_delayT -= Time.deltaTime;
			if(m_delayT < 0)
			{
				m_delayT = -1;
				PlayDelayShoot();
			}
		}											
	}
	
	public override void PlayAttack()
	{		
		if(m_targets.Count > 0)
		{							
			// m_atkNum is already decremented here, so the last shot of a round plays no sound.
			if(m_atkNum > 0)
				SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);						
			
			PlayShootParticle(0);					
		}						
	}
	
	public void PlayDelayShoot()
	{					
		if(m_targets.Count < 1)
			return;
			
		int index = 0;			
		// Example: three targets give m_showTimes 2 from StartAttack, so successive shots hit
		// targets 2, 1, then 0.
		int targetIndex = m_showTimes;				
		
		Vector3 pos = m_shootPoint[index].position;
		// Same x and z as the shoot point at height 0; it ends the first leg when m_hasMiddlePos
		// is set.
		Vector3 middlePos = new Vector3(pos.x, 0, pos.z);	
		Vector3 targetPos = (Vector3)m_targets[targetIndex];
		
		GameObject go = PoolManager.Spawn(m_shootObjName, false); 
		go.transform.parent = FVMotherShipShootObj;
		go.transform.position = pos;
		go.transform.rotation = transform.rotation;		
		
		FVMotherShipShootObjBase mps = go.GetComponent<FVMotherShipShootObjBase>();	
		mps.m_mother = this;	
		// Uses the already decremented counter, so m_atkNum 2 selects the track whose name ends in
		// 07.
		mps.m_track = TrackMgr.GetTrack("WeaponManAttack_trajectory01_0" + (m_atkNum + 5));
	
		bool beIntercapted = false;
		if(m_tTroop[targetIndex] != null)
		{				
			beIntercapted = m_tTroop[targetIndex].GetPoint(pos, (Vector3)m_targets[targetIndex], out targetPos, missileType);
			if(!beIntercapted)
				targetPos = (Vector3)m_targets[targetIndex];
		}
		
		mps.m_beIntercepted = beIntercapted;
		
		if(m_hasMiddlePos)
		{						
			TrackInfo secendTrackInfo = TrackMgr.GetTrack("Share_trajectory01");
			mps.SetTargetPos(pos, middlePos, 1.0f);
			mps.SetTailEnable(false);
			
			mps.SetSecendTargetPos(middlePos, GetPosRandomBias(targetPos, 0.1f), secendTrackInfo, 1.0f, ShowWater);
		}
		else
		{
			mps.SetTargetPos(pos, GetPosRandomBias(targetPos, 0.1f), 1.3f);
		}
		
		mps.m_delHp = m_delHp[targetIndex];					
		mps.m_groupIndex = m_groupIndex[targetIndex];
		mps.m_tTroop = m_tTroop[targetIndex];				
		mps.m_buffIDs = m_targetBuffs;
		mps.m_showNum = 1;
		AddToShootObjBuff(mps);		
		--m_showTimes;						
		
		// Ends the attack once no rounds are left and target 0 has been shot, which takes
		// m_showTimes to -1.
		if(m_atkNum <= 0 && m_showTimes <= 0)
			m_weaponCom.EndAttack();					
	}
	
	void Update () 
	{
		UpdateAttack();
		UpdateAttackDelay();		
	}

	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateAttackDelay();
		UpdateShootObjBuff();
	}

	public override void StartAttack()
	{
		m_atkNum = m_targets.Count; 
		m_t = 0;			
		m_delayT = -1;
		m_showTimes = m_targets.Count - 1;
		m_showInterval = 0;
	}	
	public void StartNewAttack()
	{
		m_atkNum = m_attackTimes; 
		m_t = 0;			
		m_delayT = -1;
		m_showInterval = 0.5f;
	}
	public override void OnSpawn(object sender, System.EventArgs e)
	{		
		m_delayT = -1;
		m_atkNum = 0;
		m_showTimes = 0;
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{	
		SetShowWater(false);
		StopAllShootParticle();
		RemoveAllShootObjBuff();
	}
	
	public override void SetAllParticlePause(bool b)
	{
		// The splash is hidden both when pausing and when resuming.
		SetShowWater(false);

		for(int i = 0 ; i < m_shootParticle.Length; ++i)
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);			
		
		base.SetAllParticlePause(b);
	}
	
	public void SetMove(bool isMove)
	{
		m_moveObj.SetActive(isMove);
	}
	
	public void ShowWater()
	{
		SetShowWater(true);
	}
	public void SetShowWater(bool show) 
	{
		SetShowWater(show, waterPos);
	}
	public void SetShowWater(bool show, Vector3 localPos)
	{
		if(m_waterObj == null)
			return;
		
		// The splash is always switched off first, so a repeated show call re-enables it at the
		// new position.
		GameUtils.TrySetAcitve(m_waterObj, false);
				
		if(show)
		{			
			m_waterObj.transform.localPosition = localPos;
			m_waterObj.SetActive(show);
		}
	}
}
