/*
 * A pooled shell that flies toward a target's ground position along a vertical arc, then applies
 * damage or a miss to the target's combat component and shows hit effects. Awake builds two hit
 * particle copies and hooks the pool events. Init aims the shell and starts it, Update moves it
 * until its lifetime runs out, and ProcessEnd resolves the hit and despawns it after a delay. A
 * miss marker that ProcessEnd adds to the target is released again when the shell is despawned.
 */
using System;
using UnityEngine;


/// <summary>
/// 八爪鱼的子弹
/// </summary>
public class OctopusShell : MonoBehaviour
{
    GameObject hit_particle;											//真打中粒子
	GameObject hit_particle_small;										//真打中粒子
	
	public GameObject follow_particle;									//跟随粒子
	float followParticleDestroyTime;	
	
	public GameObject hit_p_prefab;										//击中的粒子的预设
	public GameObject hit_p_prefab_small;								//击中的粒子的预设
	
	Transform m_target;													//目标
	Vector3 m_impactPoint;												//撞击点/偏移点
	Vector3 m_targetPosition;											//目标位置
	CombatComponent enemyCombat;										//敌人战斗信息
	Transform mytransform;												//object 的tranform
	
	float m_speed;														//运动速度
	float m_lifetime;													//存在时间
	float m_t;															//流逝时间
	bool isEnable;														//是否激活
	bool isForceMiss;													//是否强制miss
	int m_damage;														//伤害
	/// <summary>
	/// Initial upward speed of the arc, set in Init; m_vAcc is chosen so the height returns to
	/// startY exactly when the lifetime ends.
	/// </summary>
	float m_vSpeed;

	//计算
	float startY;
	public float m_vAcc = 0.0f;
	
	bool hasPlayMissP = false;
	
	GameObject m_shellMesh;
	
	/// <summary>
	/// 出生
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public void OnSpawn(object sender, EventArgs e)
    {
		// ProcessEnd hides the mesh and turns off the trail, so a reused shell restores both here;
		// it still does not move until Init sets isEnable.
		m_t = 0;
		hasPlayMissP = false;
		
		GameUtils.SetVisible(m_shellMesh, true);
		hit_particle.particleSystem.Stop();
		hit_particle_small.particleSystem.Stop();
		follow_particle.SetActive (true);
    }

	/// <summary>
	/// 消亡
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    public void OnDespawn(object sender, EventArgs e)
    {
        isEnable = false;
		
		GameUtils.SetVisible(m_shellMesh, true);
		hit_particle.particleSystem.Stop();
		hit_particle_small.particleSystem.Stop();
		follow_particle.SetActive (true);
		
		// 释放vision miss p
		if (hasPlayMissP)
		{
			if (enemyCombat != null)
			{
				enemyCombat.DecMissP();
			}
			hasPlayMissP = false;
		}
    }
	
	void Awake()
	{
		// The hit particles are child copies owned by this shell, so they are reused with it
		// rather than spawned per hit.
		hit_particle = (GameObject)Instantiate(hit_p_prefab);
		hit_particle.particleSystem.Stop();
		hit_particle.transform.parent = this.transform;
		hit_particle_small = (GameObject)Instantiate(hit_p_prefab_small);
		hit_particle_small.particleSystem.Stop();
		hit_particle_small.transform.parent = this.transform;
        mytransform = transform;
		
		followParticleDestroyTime = -1;
		
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
		
		m_shellMesh = mytransform.FindChild("Shell").gameObject;
		
		isEnable = false;
		follow_particle.SetActive(true);
	}
	
	void Update()
	{
		if (isEnable == false) return;
		
		CheckTarget();
		
		m_t += Time.deltaTime;
        // Horizontal progress comes from the aim set in Init; the y coordinate is then replaced by
        // the arc below.
        mytransform.Translate(transform.forward * m_speed * Time.deltaTime, Space.World);

		// Height follows y = startY + v t + a t²/2 with a = -2v/lifetime; for v 0.09 and a 2 s
		// lifetime, the shell peaks at t 1 about 0.045 above the start and is back at startY at t
		// 2.
		float y = startY + (m_vSpeed * m_t + m_t * m_t * m_vAcc/2.0f);
		mytransform.position = new Vector3(mytransform.position.x, y, mytransform.position.z);
		
		if (m_t >= m_lifetime)
		{
            ProcessEnd();
		}
	}

    void CheckTarget()
    {
        if (isForceMiss)
        {
            return;
        }
        // Once the target is gone or dead, the shell is marked as a forced miss, and the flag
        // stays set for the rest of this flight.
        if (m_target == null || enemyCombat == null || !enemyCombat.isAlive())
        {
            isForceMiss = true;
            return;
        }
    }

    void ProcessEnd()
    {
        float randValue = UnityEngine.Random.value;
        isEnable = false;
		
		//隐藏
		float nDelayTime = 0.5f;
		
		GameUtils.SetVisible(m_shellMesh, false);
		follow_particle.SetActive(false);
		
		//播放爆炸效果和音效
		if (enemyCombat == null) 
        {
            if (m_target != null) 
            {
                hit_particle.transform.position = m_target.position;
                hit_particle_small.transform.position = m_target.position;
				PlayHitParticle();
                SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, mytransform.position);
			}
            PoolManager.Despawn(gameObject, 3.0f);
            return;
        }
		
        // A forced miss or zero damage never lowers HP: a shielded target registers a shield hit;
        // otherwise a miss marker is added while the target has room for one, which keeps the
        // shell 3 s instead of 0.5 s.
        if (isForceMiss || m_damage <= 0)
        {
			if (enemyCombat.m_isShield)
			{				
				enemyCombat.shieldAttacked();
			}
			else
			{
				if (enemyCombat.CheckCanPlayMissP()) // 这个人当前在播的 MissP 还没到上限, 可以再添加.
				{
					nDelayTime = 3.0f;
					enemyCombat.AddMissP();
					hasPlayMissP = true;
				}
			}
        }
        else 
        {
			if (enemyCombat.m_isShield)
			{				
				enemyCombat.shieldAttacked();
			}
			else
			{
				nDelayTime = 3.0f;//miss将在0.5s后消失，hit将在3秒后消失，因为炸被的碎片特效将持续播放3秒
				
				enemyCombat.addHp(-m_damage, true);
				
				hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
				hit_particle_small.transform.position = enemyCombat.m_hurtPoint.transform.position;
				
				PlayHitParticle();
				
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, mytransform.position);
			}
        }
		
		PoolManager.Despawn(gameObject, nDelayTime);
    }

    public void Init(Vector3 startPos, Transform target, float speed, int damage, OctopusShell follow = null)
    {
        if (target == null)
        {
            PoolManager.Despawn(gameObject);
            return;
        }
		
		m_vSpeed = 0.09f+UnityEngine.Random.Range(-0.01f, 0.01f);
        transform.position = startPos;
        m_target = target;
        m_speed = speed;
        if (follow == null)
        {
	        // 随机偏移
	        float offsetMin = 0.1f;
	        float offsetMax = 0.25f;
	        Vector2 factorVector = Vector2.zero;

	        float factorX = UnityEngine.Random.Range(-1.0f, 1.0f);
	        if (factorX > 0)
	        {
	            factorVector.x = offsetMin + (offsetMax - offsetMin) * factorX;
	        }
	        else
	        {
	            factorVector.x = -offsetMin + (offsetMax - offsetMin) * factorX;
	        }

	        float factorY = UnityEngine.Random.Range(-1.0f, 1.0f);
	        if (factorY > 0)
	        {
	            factorVector.y = offsetMin + (offsetMax - offsetMin) * factorY;
	        }
	        else
	        {
	            factorVector.y = -offsetMin + (offsetMax - offsetMin) * factorY;
	        }
			
			float imiss = UnityEngine.Random.value;
			if (damage > 0)
			{
					m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			}
			else
			{
				//丢失命中点
				m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			}
            // The aim point is the target's ground position raised to the shell's own height, so
            // the aim is level and the arc comes only from Update.
            m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y);
        }
        else
        {
            // A follower keeps the same offset from its leader at the end as at the start, so a
            // volley lands in the shape it was fired in.
            m_targetPosition = follow.m_targetPosition + startPos - follow.transform.position;
        }
		
		startY = startPos.y;
        // 转向对准的方向
        transform.LookAt(m_targetPosition); 
        // Lifetime is distance to the aim point over speed, so 20 units at speed 10 give 2 s; the
        // arc acceleration is derived from it next.
        m_lifetime = (m_targetPosition - startPos).magnitude / speed;
		m_vAcc = -(2.0f*m_vSpeed/m_lifetime);
        m_damage = damage;
        enemyCombat = m_target.GetComponent<CombatComponent>();
		isEnable = true;
        isForceMiss = false;
        follow_particle.particleSystem.Play();
    }
	
	/// <summary>
	/// 按镜头距离播放命中的粒子（大于310时播放小粒子，220到310之间播放大粒子，其余不播放）
	/// </summary>
	public void PlayHitParticle()
	{
		// A flod of 250 plays the large particles, 350 plays the small ones and 200 plays neither.
		float cameraFlod = MainCameraController.Instance.curLodInfo.flod;
		if(cameraFlod > 310f)
		{
			hit_particle_small.particleSystem.Play();
		}
		else if(cameraFlod > 220f)
		{
			hit_particle.particleSystem.Play();
		}
	}
	
}
