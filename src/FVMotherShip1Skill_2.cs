/*
 * Plays the skill with one reused bullet effect instead of pooled shells. Each shot turns the
 * bullet toward the first target and restarts it, then asks the first target troop to show its
 * group buffs. CastSkill sets m_t to m_interval, so the first shot fires on the next update
 * instead of after a full interval.
 */
using UnityEngine;
public class FVMotherShip1Skill_2 : FVMotherShipSkillBase
{
	public GameObject m_bulletObj;
	
	void Awake()
	{
		InitBullet();
		InitShootObjBuffSize(6);
	}
	
	public void InitBullet()
	{
		m_bulletObj = GameObject.Instantiate(debugShootObjPrefab) as GameObject;
		Transform t = m_bulletObj.transform;
		// The bullet is parented to the first shoot point, so it moves with that point between
		// shots.
		t.parent = m_shootPoint[0];
		t.eulerAngles = Vector3.zero;
		t.localPosition = Vector3.zero;
		m_bulletObj.SetActive(false);
	}
	
	public override void OnSpawn(object sender, System.EventArgs e) 
	{
		base.OnSpawn(sender,e);
		GameUtils.TrySetAcitve(m_bulletObj, false);
	}
	
	public override void OnDespawn(object sender, System.EventArgs e) 
	{
	}
	
	public override void CastSkill(int skillNum = 0)
	{
		if(m_targets.Count <= 0) 
		{
			return;	
		}
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		m_atkNum = m_attackTimes;
		m_t = m_interval;
	}
	
	void Update()
	{
		if(isPassiveUpdate)
		{
			return;
		}
		UpdateAttack();
	}
	
	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateShootObjBuff();
	}
	
	public void UpdateAttack()
	{
		if(m_atkNum <= 0)
		{
			return;
		}
		m_t += Time.deltaTime;
		if(m_t > m_interval)
		{
			m_t= 0;
			m_atkNum --;
			PlayAttack();
		}
		
	}

	
	public override void PlayAttack()
	{
		if(m_targets.Count <= 0)
		{
			return;
		}
		int targetIndex = 0;
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		m_bulletObj.transform.LookAt(m_targets[targetIndex]);
		GameUtils.TrySetAcitve(m_bulletObj, false);
		// Turning the effect off first makes it restart even if it is still active from the
		// previous shot.
		GameUtils.TrySetAcitve(m_bulletObj, true);
		if(m_tTroop[0] != null)
		{
			m_tTroop[0].CheckShipGroupBuffsShow(0);
		}
	}
	
	public void SetShowSkillHpAnim(long delHp, Vector3 pos)
	{
	}
}
