/*
 * Pooled projectile that flies level toward a ground point under its target while arcing up and
 * back down, then deals damage or shows a miss when its flight time runs out. Awake builds the
 * effect objects and subscribes to the pool's Spawned and Despawned events. Init sets the
 * trajectory and enables Update, which moves the shell each frame and calls ProcessEnd once m_t
 * reaches m_lifetime. ProcessEnd chooses hit, shield or miss and schedules the despawn. A miss
 * effect registered on the enemy with AddMissP is released with DecMissP on despawn, tracked by
 * hasPlayMissP.
 */
using UnityEngine;
using System;

public class Shell : MonoBehaviour {
	private float m_vSpeed;
	private Transform mytransform;
	private float m_speed;
	private float m_lifetime;
	private float m_t;
	
	private GameObject miss_particle;
	private GameObject hit_particle;
	
	private GameObject follow_particle;
	
	private GameObject[] specialEffect_particles;
	
	public int m_specialIndex;
	
	public GameObject[] specialEffectPrefabs;
	
	private float followParticleDestroyTime;
	
	public GameObject miss_p_prefab;
	
	public GameObject hit_p_prefab;
	
	public GameObject follow_p_prefab;
	
	private bool isEnable;

	private Transform m_target;
	
	private Vector3 m_impactPoint;
	
	private Vector3 m_targetPosition;
	
	private CombatComponent enemyCombat;
	
	private bool isForceMiss;
	
	private int m_damage;
	
	private float startY;

	public float m_vAcc;
	
	private bool hasPlayMissP = false;
	
	private GameObject m_shellMesh;
	/// <summary>
	/// Resets the timer and effects so a reused instance starts clean; isEnable stays false until
	/// Init runs.
	/// </summary>
	public void OnSpawn(object sender, EventArgs e) {
		m_t = 0;
		hasPlayMissP = false;
		GameUtils.SetVisible (m_shellMesh,true);
		miss_particle.particleSystem.Stop();
		hit_particle.particleSystem.Stop();
		if(follow_particle){
			follow_particle.particleSystem.Stop();
		}
		HideAllSpecial();
	}
	
	/// <summary>
	/// hasPlayMissP balances the AddMissP call made in ProcessEnd, so the enemy's miss-effect count
	/// is released exactly once per shell that played one.
	/// </summary>
	public void OnDespawn(object sender, EventArgs e) {
		isEnable = false;
		GameUtils.SetVisible (m_shellMesh,true);
		miss_particle.particleSystem.Stop();
		hit_particle.particleSystem.Stop();
		if(follow_particle){
			follow_particle.particleSystem.Stop();
		}
		if(hasPlayMissP)
		{
			if(enemyCombat != null)
				enemyCombat.DecMissP();
			hasPlayMissP = false;
		}
	}
	
	private void HideAllSpecial(){
		for(int i =0;i<specialEffect_particles.Length;i++){
			if(specialEffect_particles[i]!=null){
				specialEffect_particles[i].particleSystem.Stop();
			}
		}
	}
	
	/// <summary>
	/// index is specialIndex minus one, so it is zero-based. Only the upper bound is checked. The
	/// effect is created on first use and parented to the shell so it moves with it.
	/// </summary>
	private void CheckShowSpecial(int index){
		if(index>=specialEffect_particles.Length){
			Debug.LogError("mistake missile special show"+index);
			return;
		}
		if(specialEffect_particles[index]==null){
			specialEffect_particles[index] = Instantiate(specialEffectPrefabs[index]) as GameObject;
			specialEffect_particles[index].transform.position = this.transform.position;
			specialEffect_particles[index].transform.rotation = this.transform.rotation;
			specialEffect_particles[index].transform.parent = this.transform;
		}
		specialEffect_particles[index].SetActive(true);
		specialEffect_particles[index].particleSystem.Play();
	}
	
	private void CheckHideSpecial(int index){
		if(index>=specialEffect_particles.Length){
			Debug.LogError("mistake missile special hide"+index);
			return;
		}
		if(specialEffect_particles[index]!=null){
			specialEffect_particles[index].particleSystem.Stop();
			specialEffect_particles[index].SetActive(false);
		}
	}
	
	/// <summary>
	/// Must run before OnSpawn, which uses these particles. follow_particle stays null when
	/// optmizeFightFX is set, so every use of it checks for null. specialEffect_particles is filled
	/// lazily by CheckShowSpecial.
	/// </summary>
	private void Awake () {
		miss_particle = Instantiate(miss_p_prefab) as GameObject;
		miss_particle.particleSystem.Stop();
		miss_particle.transform.parent = this.transform;
		hit_particle = Instantiate(hit_p_prefab) as GameObject;
		hit_particle.particleSystem.Stop();
		hit_particle.transform.parent = this.transform;
		if(!CustomResManager.optmizeFightFX)
		{
			follow_particle = Instantiate(follow_p_prefab) as GameObject;
			follow_particle.transform.parent = this.transform;
			follow_particle.particleSystem.Stop();
		}
		
		specialEffect_particles = new GameObject[specialEffectPrefabs.Length];
		
		mytransform = transform;
		followParticleDestroyTime=-1;
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
		m_shellMesh = mytransform.FindChild("UVShell").gameObject;
		isEnable = false;
	}
	
	/// <summary>
	/// Height follows startY + v·t + a·t²/2. With v = 0.09 and lifetime 1, a = -0.18: at t = 0.5
	/// the height is startY + 0.0225, and at t = 1 it returns to startY. Translate moves along the
	/// heading set by LookAt, then the height is overwritten.
	/// </summary>
	private void Update () {
		if(isEnable==false){
			return;
		}
		CheckTarget();
		
		m_t += Time.deltaTime;
		mytransform.Translate(transform.forward * m_speed * Time.deltaTime,Space.World);
		float nowY = startY+(m_vSpeed*m_t+m_t*m_t*m_vAcc/2);
		mytransform.position = new Vector3(mytransform.position.x, nowY, mytransform.position.z);
		if (m_t >= m_lifetime) {
			ProcessEnd();
			return;
		}
	}
	
	/// <summary>
	/// Once isForceMiss is set, it stays set for the rest of the flight, so a target that dies or
	/// vanishes mid-flight turns the shot into a miss.
	/// </summary>
	private void CheckTarget ()
	{
		if (isForceMiss == true) {
			return;
		}
		if (m_target == null || enemyCombat == null || enemyCombat.isAlive()==false) {
			isForceMiss = true;
			
		}
	}
	
	private void UpdateFollowParticleDestroy()
	{
		if(followParticleDestroyTime > 0)
		{
				followParticleDestroyTime -= Time.deltaTime;
				if(followParticleDestroyTime <= 0)
				{
					if(follow_particle)
						follow_particle.SetActive(false);
				}
		}
	}
	
	private void ProcessEnd() {
		float random = UnityEngine.Random.value;
		isEnable = false;
		float delayDespawn = 0.5f;
		
		if(m_specialIndex>0){
			CheckHideSpecial(m_specialIndex-1);
		}else{
			GameUtils.SetVisible (m_shellMesh,false);
			if(follow_particle){
				follow_particle.particleSystem.Stop();
			}
		}
		// A target without a CombatComponent receives effects only: about 70% of the time a hit
		// effect, otherwise a miss effect near it. It then despawns after 3 seconds.
		if(enemyCombat == null)
		{
			if(m_target != null)
			{			
				if(UnityEngine.Random.Range(0,1.0f)> 0.3f)
				{
					hit_particle.transform.position = m_target.position;
					hit_particle.particleSystem.Play ();
					SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, this.transform.position);
				}else{
					//随机在敌人周围放一些爆炸消失的特效
					float radiusMin = 0.02f;
					float radiusMax = 0.05f;
					// Each axis offset has a magnitude between 0.02 and 0.05. With r = 0.5, x =
					// 0.02 + 0.03·0.5 = 0.035. With r = -0.5, x = -0.02 - 0.015 = -0.035. The
					// offset is never closer than 0.02 to the target.
					Vector3 offset = Vector2.zero;
					
					//x方向的偏移
					float randomOffset = UnityEngine.Random.Range(-1.0f,1.0f);
					if(randomOffset >0)
					{
						offset.x = radiusMin + (radiusMax - radiusMin)*randomOffset;
					}else{
						offset.x =  -radiusMin + (radiusMax - radiusMin)*randomOffset;
					}
					
					//y方向的偏移
					randomOffset = UnityEngine.Random.Range(-1.0f,1.0f);
					if(randomOffset >0)
					{
						offset.y = radiusMin + (radiusMax - radiusMin)*randomOffset;
					}else{
						offset.y =  -radiusMin + (radiusMax - radiusMin)*randomOffset;
					}
					this.miss_particle.transform.position = m_target.position + offset;
					this.miss_particle.particleSystem.Play();
					SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big",false,6,this.transform.position);
				}
			}
			PoolManager.Despawn (gameObject, 3);
			return;
		}
		// A forced miss or a zero-damage shell deals no HP. The miss effect plays only if the
		// enemy allows another one, and in that case the despawn is delayed to 3 seconds so the
		// particle can finish.
		if (isForceMiss == true || m_damage <= 0) {
			if(enemyCombat.m_isShield == true)
			{
				enemyCombat.shieldAttacked();
			}else{
				if(enemyCombat.CheckCanPlayMissP())
				{
					delayDespawn = 3;
					miss_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
					miss_particle.particleSystem.Play();
					enemyCombat.AddMissP();
					hasPlayMissP = true;
				}
			}		
		}else {
			// A real hit removes m_damage HP unless the shield absorbs it.
			if(enemyCombat.m_isShield == true)
			{
				enemyCombat.shieldAttacked();
			}else {
				delayDespawn = 3;
				enemyCombat.addHp(-m_damage,true);
				hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
				hit_particle.particleSystem.Play ();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, this.transform.position);
			}
		}
		PoolManager.Despawn (gameObject, delayDespawn);
	}
	
	/// <summary>
	/// With a null target the shell despawns at once and is never enabled. m_vSpeed is the vertical
	/// launch speed, 0.09 ± 0.01.
	/// </summary>
	public void Init(Vector3 startPos,Transform target,float speed,int damage,int specialIndex,Shell follow = null)
	{
		if(target==null)
		{
			PoolManager.Despawn(gameObject);
			return;
		}
		m_vSpeed = 0.09f+UnityEngine.Random.Range(-0.01f,0.01f);
		transform.position = startPos;
		m_target = target;
		m_speed = speed;
		
		if(follow == null)
		{
			float radiusMin = 0.1f;
			float radiusMax = 0.25f;
			Vector2 offset = Vector2.zero;
			
			//x方向的偏移
			float randomOffset = UnityEngine.Random.Range(-1.0f,1.0f);
			if(randomOffset >0)
			{
				offset.x = radiusMin + (radiusMax - radiusMin)*randomOffset;
			}else{
				offset.x =  -radiusMin + (radiusMax - radiusMin)*randomOffset;
			}
			
			//z方向的偏移
			randomOffset = UnityEngine.Random.Range(-1.0f,1.0f);
			if(randomOffset >0)
			{
				offset.y = radiusMin + (radiusMax - radiusMin)*randomOffset;
			}else{
				offset.y =  -radiusMin + (radiusMax - radiusMin)*randomOffset;
			}
			float random = UnityEngine.Random.value;
			if(damage <=0){
				m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			}else{
				m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			}
			// The aim point is the target's ground position raised to the launch height, so
			// horizontal flight stays level and only Update adds the arc.
			m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y);
		}
		else 
		{
			//特殊导弹处理
			m_targetPosition = follow.m_targetPosition + startPos - follow.transform.position;
		}
		startY = startPos.y;
		transform.LookAt (m_targetPosition);
		
		// Flight time is distance divided by speed, for example 2 units at speed 1 gives 2
		// seconds.
		m_lifetime = (m_targetPosition - startPos).magnitude / speed;
		// Choosing a = -2v/T makes v·T + a·T²/2 = 0, so the shell lands back at startY exactly
		// when m_lifetime ends.
		m_vAcc = -(2*m_vSpeed/m_lifetime);
		m_damage = damage;
		
		enemyCombat = m_target.GetComponent<CombatComponent>();
		
		isEnable = true;
		isForceMiss = false;
		
		// A positive specialIndex swaps the shell mesh for the special effect at index
		// specialIndex-1. Otherwise the mesh and the trail are shown.
		if(specialIndex > 0)
		{
			GameUtils.SetVisible(m_shellMesh , false);
			CheckShowSpecial(specialIndex-1);
		}else{
			GameUtils.SetVisible (m_shellMesh,true);
			if(follow_particle){
				follow_particle.particleSystem.Play();
			}
		}
		m_specialIndex = specialIndex;
	}

}
