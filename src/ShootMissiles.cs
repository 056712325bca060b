/*
 * Missile weapon with one shot per round, launched through animation. ShootTarget records the
 * target and damage and plays the shoot animation. ShootTargetByAnim then spawns a missile from
 * the shootPoints entry it is given. Only the first launch after each ShootTarget carries damage
 * and plays the fire sound and boat particle.
 */
using UnityEngine;

public class ShootMissiles : ShootBase {

	public GameObject Shootparticleprefab;
	public GameObject BoatParticlePrefab;
	public Transform[] shootPoints;
	
	private ParticleSystem[] shootparticles;
	private ParticleSystem boatParticle;
	
	private bool isinit;
	
	
	private static GameObject allBullets;
	
	private bool hasShootAnimPlayed = false;
	
	private int m_damage;
	public override void StartShootRound()
	{
		initStartShoot();
		
		CalcDamageCount();
		
		// With one shot, floor(1 × ratio) is 0 unless the ratio is 100%. CheckShootCount then
		// raises it to 1 whenever there is damage, so the single shot carries the whole pool and
		// its chance in CalcDamageShoot is 1.
		InitShoot(3.5f,1,(InvokeLua.Instance.GetLuaConst("SA_HitRatio.ShootMissile_Ratio")/100.0f));
	}

	//shootMissiles
	public override void ShootTarget(Transform target,int damage,bool isShootDamage){
		if(damage < 0)
		{
			Debug.LogError("Wrong damage");
		}
		
		// m_target here is the value SelectTarget just set. If it is null, no shot is counted, and
		// UpdateShoot retries on the next frame.
		if(m_target == null)	return;
		
		m_shootNum++;
		if(damage > 0)
		{
			m_damageNow += damage;
		}
		
		if(isShootDamage)
		{
			m_shootNumWithDamage ++;
		}
		
		hasShootAnimPlayed = false;
		m_target = target;
		m_damage = damage;
		GetComponent<CombatComponent>().playShoot();
	}

	/// <summary>
	/// shootindex must be a valid index into shootPoints. The missile material follows the monster
	/// flag on this unit.
	/// </summary>
	public override void ShootTargetByAnim(int shootindex)
	{
		if(m_target == null)
		{
			GetComponent<CombatComponent>().playIdle();
			return;
		}
		Transform OffsetNode = shootPoints[shootindex];
		
		if(OffsetNode == null)
		{
			Debug.Log("Wrong shoot point index" + shootindex);
			return;
		}
		
		GameObject missile = PoolManager.Spawn(
			"missile", false);

      missile.transform.parent = allBullets.transform; 
		// Only the first missile after each ShootTarget carries the shot's damage.
		missile.GetComponent<Missile>().Init(OffsetNode.position,m_target,m_speed,hasShootAnimPlayed ? 0 : m_damage,0);
		if(hasShootAnimPlayed == false)
		{
			hasShootAnimPlayed = true;
			if(GetComponent<CombatComponent>().isMonster()){
                missile.GetComponent<MonsterChangeMat>().ChangeToMonsterMat();
            }else{
                missile.GetComponent<MonsterChangeMat>().ChangeToDefaultMat();
            }
            if(this.m_Level == 2)
            {
            	SoundManager.PlayRandom2DSound("sfx_bat_destroyer_t2_fire", false, 4, this.transform.position);
            }else{
            	SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, this.transform.position);
            }
            boatParticle.Play();
			
		}else{
			if(m_target != null)
			{
				if(GetComponent<CombatComponent>().isMonster()){
	                missile.GetComponent<MonsterChangeMat>().ChangeToMonsterMat();
	            }else{
	                missile.GetComponent<MonsterChangeMat>().ChangeToDefaultMat();
	            }
			}
		}
		shootparticles[shootindex].Play();
		m_aim.StartAimTarget(m_target);
	}
	protected void Awake () {
		isinit = false;
		
		if(allBullets == null)
		{
			allBullets = new GameObject("AllMissiles");
			// The shared missile container is parented under the FightFX container.
			allBullets.transform.parent = ContainerMgr.Instance.FightFX ;
		}
		base.Awake();
		// The boat particle sits at height 0.02 under the ship. Each muzzle particle is parented
		// to its shoot point.
		InitParticle();
		
	}

	private void InitParticle(){
		shootparticles = new ParticleSystem[shootPoints.Length];
		boatParticle = (Instantiate (BoatParticlePrefab) as GameObject).GetComponent<ParticleSystem>();
		boatParticle.transform.parent = transform;
		boatParticle.transform.position = GameUtils.GetVector3AssinHeight(transform.position,0.02f);
		boatParticle.Stop();
		for(int i = 0;i<shootPoints.Length;i++)
		{
			shootparticles[i] = (Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
			shootparticles[i].transform.parent = shootPoints[i];
			shootparticles[i].transform.position = shootPoints[i].position;
			shootparticles[i].Stop();
		}
	}

	void Update () {
		
		UpdateShoot();
		
	}
	
	
	
	private void UpdateShoot()
	{
		if(m_shootNum == shootCount)
		{
			ProcessLeftDamage();
			return;
		}
		
		if(m_shootNum == 0 && m_waitTBeforeFirst > 0)
		{
			m_waitTBeforeFirst -= Time.deltaTime;
			return;
		}
		// With one shot, shooted is 0 from the start, so the shot fires on the first frame after
		// the initial wait.
		int shooted = (int)(m_t*shootCount/shootTime);
		if(shooted >= m_shootNum)
		{
			SelectTarget();
			CalcDamageShoot();
		}
		m_t += Time.deltaTime;
	}
}
