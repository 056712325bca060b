/*
 * Rapid-fire weapon that sends 15 pooled bullets over 3.5 seconds, with its hit ratio read as a
 * percentage from a Lua constant. Each shot fires from shootPoint. When shootPoint2 exists, it
 * also fires a zero-damage bullet that follows the first.
 */
using UnityEngine;

public class ShootBullets : ShootBase {
	//first partical //这里面用多普勒特效来发射子弹
	public GameObject shootparticleprefab;
	public ParticleSystem shootparticle;
	public Transform shootPoint;
	
	public Transform shootPoint2;
	//sencond partical
	private ParticleSystem shootparticle2;
	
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
		
		InitShoot(3.5f,15,(InvokeLua.Instance.GetLuaConst("SA_HitRatio.ShootBullet_Ratio")/100.0f));
	}
	
	/// <summary>
	/// A null target plays idle without counting a shot, so the scheduler tries again next frame.
	/// </summary>
	public override void ShootTarget(Transform target,int damage,bool isShootDamage){
		if(target == null)
		{
			GetComponent<CombatComponent>().playIdle();
			return;
		}
		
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
				"bullet", false);

      bullet.transform.parent = allBullets.transform; 
      bullet.GetComponent<Bullet>().Init(shootPoint.position,target,m_speed,damage,0);
      	 GetComponent<CombatComponent>().playShoot();
		SoundManager.PlayRandom2DSound("sfx_bat_hovercraft_fire", false, 6, this.transform.position);
		m_aim.StartAimTarget(target);
		CheckP2Shoot(target,bullet);
	}
	void Start()
	{
	}
	/// <summary>
	/// The muzzle flash sits 0.04 units ahead of shootPoint. allBullets is a static container
	/// shared by every instance and created only once.
	/// </summary>
	protected void Awake () {
		isinit = false;
		Vector3 posFirst = shootPoint.position;
		posFirst += shootPoint.forward*0.04f;
		shootparticle = (Instantiate(shootparticleprefab, transform.position, transform.rotation) as GameObject).GetComponent<ParticleSystem>();
		shootparticle.transform.parent = transform;
		shootparticle.transform.position = posFirst;
		shootparticle.transform.rotation = shootPoint.rotation;
		shootparticle.Stop();
		if(allBullets == null)
		{
			allBullets = new GameObject("AllBullets");
		}
		CheckP2Init();
		base.Awake();
	}
	
	private void CheckP2Init(){
		if(shootPoint2==null){
			return;
		}
		Vector3 posSecond = shootPoint2.position;
		posSecond += shootPoint2.forward*0.04f;
		shootparticle2 = (Instantiate(shootparticleprefab, transform.position, transform.rotation) as GameObject).GetComponent<ParticleSystem>();
		shootparticle2.transform.parent = transform;
		shootparticle2.transform.position = posSecond;
		shootparticle2.transform.rotation = shootPoint2.rotation;
		shootparticle2.Stop();
	}
	
	private void CheckP2Shoot(Transform target,GameObject follow){
		if(shootPoint2==null){
			return;
		}
		shootparticle2.Play();
		GameObject bullet2 = PoolManager.Spawn(
				"bullet", false);

      bullet2.transform.parent = allBullets.transform; 
      // The second bullet carries no damage and mirrors the first bullet's path.
      bullet2.GetComponent<Bullet>().Init(shootPoint2.position,target,m_speed,0,0,follow.GetComponent<Bullet>());
	}

	void Update () {
		UpdateShoot();
	}
	/// <summary>
	/// After the last shot, leftover damage is applied. The schedule fires when floor(m_t·15/3.5)
	/// reaches m_shootNum. At m_t = 0.5 this gives 2, so shot three fires if only two are done. At
	/// most one shot fires per frame.
	/// </summary>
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
		int shooted = (int)(m_t*shootCount/shootTime);
		if(shooted >= m_shootNum)
		{
			SelectTarget();
			CalcDamageShoot();
		}
		m_t += Time.deltaTime;
	}
}
