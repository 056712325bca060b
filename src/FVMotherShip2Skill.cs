/*
 * Launches bomber projectiles from a pool. CastSkill faces the first target and sets m_t to
 * m_interval, so the first bomber launches on the next update. After that, one bomber launches
 * every m_interval until m_attackTimes are used. The buffer holds 120 entries.
 */
using UnityEngine;
public class FVMotherShip2Skill : FVMotherShipSkillBase
{
	
	
	void Awake()
	{
		InitShootObjBuffSize(120);
	}
	
	public override void OnSpawn(object sender, System.EventArgs e) 
	{
		base.OnSpawn(sender,e);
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
			m_t = 0;
			m_atkNum--;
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
		GameObject go = PoolManager.Spawn(m_shootObjName,false);
		go.transform.parent = FVMotherShipShootObj;
		go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x); 
	    BomberAttackComponent bomber = go.GetComponent<BomberAttackComponent>();
	    // tCount is twice the straight-line distance from the first shoot point to the first
	    // target. Example: a distance of 15 gives 30.
	    bomber.tCount = (m_targets[targetIndex]-m_shootPoint[targetIndex].position).magnitude*2;
	    // The bomber enters the buffer before its fields are set. InitBomber comes last, after
	    // damage and troop are assigned.
	    this.AddToShootObjBuff(bomber);
        bomber.m_mother = this;
	    bomber.m_delHp = m_delHp[targetIndex];
	    bomber.m_groupIndex = m_groupIndex[targetIndex];
	    bomber.m_tTroop = m_tTroop[targetIndex];
	    bomber.m_showNum = 1;
	    bomber.m_showTimes = 1;
	    bomber.InitBomber(m_shootPoint[targetIndex].position,m_targets[targetIndex]);
	}
}
