/*
 * Fires one pooled shell from each shoot point at the current target or at a fixed target
 * position, plays a muzzle particle and sound, and repeats on a timer. PlayDefendAttack fires and
 * sets isPlayAttack. The next Update, or SelfUpdate when updates are passive, turns that flag into
 * a 2.5 to 3.5 second countdown, and when it runs out UpdateWaitIdle fires again. Unlike the plane
 * launcher, nothing limits how many shells are in flight.
 */
using UnityEngine;
using System;
public class FVDefendShootShells : FVNormalShipShootBase 
{
	public Transform[] shootPoints;
	
	public GameObject Shootparticleprefab;
	
	private ParticleSystem shootparticles;
	
	bool isPlayAttack = false;
	
	static Transform allShells;
	
	private Transform shellParent
	{
		get
		{
			if(allShells==null)
			{
				allShells = new GameObject("AllShells").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}
	
	public override void ShootTargetByAnim(GameObject target){
		if(!m_enable)
			return;
		
		if(target != null)
		{
			this.m_target = target.transform;
		}
		if(m_target == null && m_targetPosition == Vector3.zero)
			return;
		
		// Both the start point and the aim point are raised by m_targetHeight. Shell speed is 0.8
		// times the tower speed scale, so a tower with m_speedScale 2 fires at 1.6, and any other
		// shooter fires at 0.8.
		for(int i=0;i<shootPoints.Length;i++)
		{
			GameObject shoot = GetShootObject();
			AddToShootObjBuff(shoot.GetComponent<FVGunboatShell>());
			shoot.GetComponent<FVGunboatShell>().m_mother = this;
			shoot.transform.parent = shellParent;
			shoot.transform.localScale = transform.localScale*3;
			int speedScale = 1;
			if(m_isTower)
				speedScale = m_speedScale;
			shoot.GetComponent<FVGunboatShell>().Init(shootPoints[i].position+new Vector3(0,m_targetHeight,0), this.m_target, m_targetPosition+new Vector3(0,m_targetHeight,0), 0.8f*speedScale, null);
		}
		
		// One particle instance is reused for every volley; InitParticle left it stopped and
		// inactive.
		GameUtils.TrySetAcitve(shootparticles.gameObject,true);
		shootparticles.Play();
		SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4,transform.position);
	}
	
	void UpdateWaitIdle()
	{
		if(m_idleWaitTime > 0)
		{
			m_idleWaitTime -= Time.deltaTime;
			if(m_idleWaitTime <= 0)
			{
				m_idleWaitTime = -1;
				PlayDefendAttack();
				return;
			}
		}
	}
	
	void Awake ()
    {
		base.Awake ();
		InitParticle();
    }
	
	private void InitParticle()
	{
		shootparticles = (Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
		// Indexes shootPoints[1], so the array needs at least two entries before Awake runs.
		shootparticles.transform.parent = shootPoints[1];
		if(shootPoints[1] != null)
			shootparticles.transform.position = shootPoints[1].position;
		else
			shootparticles.transform.position = this.transform.position;
		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject, false);
	}
	
	void Update()
	{
		if(isPassiveUpdate)
			return;
			
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(2.5f, 3.5f);
			isPlayAttack = false;
		}
		
		UpdateWaitIdle();
	}

	public override void SelfUpdate()
	{
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(2.5f, 3.5f);
			isPlayAttack = false;
		}
		
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}
	
	/// <summary>
	/// Sets the aim point used when there is no target transform; a zero vector here disables
	/// firing without a target.
	/// </summary>
	public void SetShootPosition(Vector3 targetPos)
	{
		m_targetPosition = targetPos;
	}

	public override void PlayDefendAttack()
	{
		if(m_target==null)
			ShootTargetByAnim(null);
		else
			ShootTargetByAnim(m_target.gameObject);
		isPlayAttack = true;
	}
	
	public GameObject GetShootObject()
	{
		return PoolManager.Spawn(m_shootObjName, false);
	}
}
