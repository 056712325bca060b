/*
 * Variant that fires 10 pooled Shell projectiles over 3.5 seconds with a fixed 0.5 hit rate,
 * driving animation through CombatComponent_out. Unlike ShootBullets, it has no first-shot delay
 * and no second muzzle, and it never calls ProcessLeftDamage when the round ends.
 */
using UnityEngine;

public class ShootBullets_out : ShootBase {
	//first partical //这里面用多普勒特效来发射子弹
	public GameObject shootparticleprefab;
	public ParticleSystem shootparticle;
	public Transform shootPoint;
	
	private bool isinit;
	
	private static GameObject allBullets;
	
	//释放伤害分为3步，1轮开始、释放一次伤害
	public override void StartShootRound()
	{
		initStartShoot();
		//计算伤害总量以及，伤害值，轮数需要能被总伤害整除..简单的实现
		//设置参数，轮数的时间以及轮数
		//start Monster Calc，计算每发用于伤血的子弹数
		CalcDamageCount();
		
		// 10 × 0.5 gives 5 damaging shots.
		InitShoot(3.5f,10,0.5f);
	}
	
	/// <summary>
	/// There is no null-target check here. Shell.Init despawns the spawned shell when the target is
	/// null.
	/// </summary>
	public override void ShootTarget(Transform target,int damage,bool isShootDamage){
		
		if(damage < 0)
		{
			Debug.LogError("Wrong damage");
		}
		
		m_shootNum++;
		if(damage > 0)
		{
			m_damageNow += damage;
		}
		
		if(isShootDamage)
		{
			m_shootNumWithDamage ++;
		}
		
		shootparticle.Play();
		GameObject bullet = PoolManager.Spawn(
				"shell", false);

      bullet.transform.parent = allBullets.transform; 
      bullet.GetComponent<Shell>().Init(shootPoint.position,target,m_speed,damage,0);
      	 GetComponent<CombatComponent_out>().playShoot();
		SoundManager.PlayRandom2DSound("sfx_bat_hovercraft_fire", false, 6, this.transform.position);
	}
	protected void Awake () {
		isinit = false;
		shootparticle = (Instantiate(shootparticleprefab, transform.position, transform.rotation) as GameObject).GetComponent<ParticleSystem>();
		shootparticle.transform.parent = transform;
		shootparticle.transform.position = shootPoint.position;
		shootparticle.transform.rotation = shootPoint.rotation;
		shootparticle.Stop();
		if(allBullets == null)
		{
			allBullets = new GameObject("AllBullets");
		}
		base.Awake();
	}

	void Update () {
		UpdateShoot();
	}
	/// <summary>
	/// Ten shots over 3.5 seconds means one shot becomes due every 0.35 seconds.
	/// </summary>
	private void UpdateShoot()
	{
		if(m_shootNum == shootCount)
		{
			return;
		}
		
		int shooted = (int)(m_t*shootCount/shootTime);
		if(shooted >= m_shootNum)
		{
			SelectTarget();
			CalcDamageShoot();
		}
		m_t += Time.deltaTime;
	}
}
