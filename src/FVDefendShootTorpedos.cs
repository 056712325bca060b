/*
 * Fires a single pooled torpedo from the ship's own position on a 4 to 4.5 second repeat cycle. It
 * uses the same flow as the shell launcher: PlayDefendAttack fires and sets isPlayAttack, Update
 * or SelfUpdate starts the countdown, and UpdateWaitIdle fires again when it expires. The launch
 * particle plays only when m_specialEffect is nonzero.
 */
using UnityEngine;
using System;

public class FVDefendShootTorpedos : FVNormalShipShootBase 
{
	public Transform shootPoint;
	
	public GameObject Shootparticleprefab;
	
	private ParticleSystem shootparticles;
	
	static Transform allShells;
		
	private Transform torpedoParent
	{
		get
		{
			if(allShells==null)
			{
				allShells = new GameObject("AllTopedos").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}
	
	bool isPlayAttack = false;

	public override void ShootTargetByAnim(GameObject target){
		if(!m_enable)
			return;
		
		if(target != null)
		{
			this.m_target = target.transform;
		}
		if(m_target == null && m_targetPosition == Vector3.zero)
			return;
		
		// The torpedo starts at transform.position raised by m_targetHeight, not at shootPoint,
		// which only anchors the particle.
		GameObject shoot = GetShootObject();
		AddToShootObjBuff(shoot.GetComponent<FVSubmarineTorpedo>());
		
		shoot.GetComponent<FVSubmarineTorpedo>().m_mother = this;
		shoot.transform.parent = torpedoParent;
		shoot.transform.localScale = transform.localScale*5;
		int isTater= 0;
		if(m_specialEffect!=0)
		{
			isTater = 1;
		}
		int speedScale = 1;
		if(m_isTower)
			speedScale = m_speedScale;
		// Speed is 0.36 times the tower speed scale, so a tower with m_speedScale 3 gives 1.08.
		shoot.GetComponent<FVSubmarineTorpedo>().Init(transform.position+new Vector3(0,m_targetHeight,0), this.m_target, m_targetPosition+new Vector3(0,m_targetHeight,0), 0.36f*speedScale);
		if(isTater>0)
		{
			GameUtils.TrySetAcitve(shootparticles.gameObject,true);
			shootparticles.Play();
		}
		
		SoundManager.PlayRandom2DSound("sfx_bat_submarine_fire", false, 4,transform.position);
	}
	
	void Awake ()
    {
		base.Awake ();
		InitParticle();
    }
	
	void Update()
	{
		if(isPassiveUpdate)
			return;
		
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(4.0f, 4.5f);
			isPlayAttack = false;
		}
		
		UpdateWaitIdle();
	}

	public override void SelfUpdate()
	{
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(4.0f, 4.5f);
			isPlayAttack = false;
		}
		
		UpdateWaitIdle();
		UpdateShootObjBuff();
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
	
	private void InitParticle()
	{
		shootparticles = (Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
		shootparticles.transform.parent = shootPoint;
		if(shootPoint != null)
			shootparticles.transform.position = shootPoint.position;
		else
			shootparticles.transform.position = this.transform.position;
		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject, false);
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
