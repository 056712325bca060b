/*
 * Flies a pooled projectile in an arc toward a target transform or a fixed point, and when its
 * flight time runs out applies a hit, a shield hit or a miss effect through the target's
 * CombatComponent. Init sets a straight-line speed along the facing direction plus a vertical
 * parabola whose acceleration brings the height back to the start height at the end of the
 * lifetime. Update, or SelfUpdate when the owning shooter reports passive update, advances the
 * flight each frame until ProcessEnd marks the shell dead. The pool's Spawned and Despawned events
 * reset state between uses, and Despawned releases any miss effect that ProcessEnd registered.
 */
using UnityEngine;

public class FVOctopusShell : FVNormalShipShootObjBase {
	GameObject hit_particle;
	GameObject hit_particle_small;
	public GameObject follow_particle;
	private float followParticleDestroyTime;
	public GameObject hit_p_prefab;
	public GameObject hit_p_prefab_small;
	Transform m_target;
	Vector3 m_impactPoint;
	Vector3 m_targetPosition;
	CombatComponent enemyCombat;
	float m_speed;
	float m_lifetime;
	float m_t;
	bool isForceMiss = false;
	int m_damage;

	float m_vSpeed = 0.0f;
	float startY;
	public float m_vAcc = 0.0f;
	/// <summary>
	/// Set only when ProcessEnd calls AddMissP, so OnDespawn pairs it with exactly one DecMissP on
	/// the same enemyCombat.
	/// </summary>
	bool hasPlayMissP = false;
	GameObject m_shellMesh;
	/// <summary>
	/// When true, Update returns at once and the shell moves only through SelfUpdate, so it is not
	/// advanced twice in one frame.
	/// </summary>
	public bool isPassiveUpdate{
		get{
			return m_mother.isPassiveUpdate;
		}
	}
	/// <summary>
	/// Runs when the pool hands the object out again: restarts the flight clock, clears the dead
	/// flag and shows the mesh and trail that ProcessEnd hid.
	/// </summary>
	public override void OnSpawn(object sender, System.EventArgs e)
	{
		m_t = 0.0f;
		m_isDead = false;
		m_deadDelay = -1.0f;
		hasPlayMissP = false;
		GameUtils.SetVisible(m_shellMesh, true);
		StopAllParticle();
		follow_particle.SetActive(true);
	}

	/// <summary>
	/// Restores visibility for the next use and, if this shell added a miss effect, removes it from
	/// the same combat component before clearing the flag.
	/// </summary>
	public override void OnDespawn(object sender, System.EventArgs e)
	{
		GameUtils.SetVisible(m_shellMesh, true);
		StopAllParticle();
		follow_particle.SetActive(true);
		if(hasPlayMissP)
		{
			if(enemyCombat != null)
			{
				enemyCombat.DecMissP();
			}
			hasPlayMissP = false;
		}
	}

	#region Unity Message
	/// <summary>
	/// The parameterless Init is a different overload from the targeting Init below; the shell mesh
	/// is looked up as a child named "Shell".
	/// </summary>
	void Awake()
	{
		Init();
		followParticleDestroyTime = -1;
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
		m_shellMesh = cacheTrans.FindChild("Shell").gameObject;
		follow_particle.SetActive(true);
		
	}
	#endregion

	/// <summary>
	/// Creates one full-size and one small hit effect per shell, stopped and parented to the shell
	/// so they stay with the pooled object; PlayHitParticle chooses between them.
	/// </summary>
	public override void InitAllParticle()
	{
		hit_particle = GameObject.Instantiate(hit_p_prefab) as GameObject;
		hit_particle.particleSystem.Stop();
		hit_particle.transform.parent = cacheTrans;
		hit_particle_small = GameObject.Instantiate(hit_p_prefab_small) as GameObject;
		hit_particle_small.particleSystem.Stop();
		hit_particle_small.transform.parent = cacheTrans;
	}

	public void StopAllParticle()
	{
		hit_particle.particleSystem.Stop();
		hit_particle_small.particleSystem.Stop();
	}

	void Update()
	{
		if (isPassiveUpdate)
		{
			return;
		}
		if(m_isDead)
		{
			UpdateDelayDead();
			return;
		}
		CheckTarget();
		m_t += Time.deltaTime;
		cacheTrans.Translate(transform.forward * m_speed * Time.deltaTime, Space.World);
		// Height is recomputed from the start each frame as y = startY + v*t + a*t²/2 rather than
		// accumulated. Example: v = 0.09 and lifetime 2 give a = -0.09, so at t = 1 y = startY +
		// 0.045 and at t = 2 y = startY.
		float curY = startY + m_vSpeed * m_t + m_t * m_t * m_vAcc / 2;
		cacheTrans.position = new Vector3(cacheTrans.position.x, curY, cacheTrans.position.z);

		if(m_t >= m_lifetime)
		{
			ProcessEnd();
		}
	}

	#region SelfUpdate

	public override void SelfUpdate()
	{
		if(m_isDead)
		{
			UpdateDelayDead();
			return;
		}
		CheckTarget();
		m_t += Time.deltaTime;
		cacheTrans.Translate(transform.forward * m_speed * Time.deltaTime, Space.World);
		
		float curY = startY + m_vSpeed * m_t + m_t * m_t * m_vAcc / 2;
		cacheTrans.position = new Vector3(cacheTrans.position.x, curY, cacheTrans.position.z);

		if(m_t >= m_lifetime)
		{
			ProcessEnd();
		}
	}
	#endregion

	/// <summary>
	/// Once the target transform or its combat component is gone or dead, the shell latches into a
	/// forced miss for the rest of its flight; only Init clears the latch.
	/// </summary>
	void CheckTarget()
	{
		if(isForceMiss)
		{
			return ;
		}
		if(m_target == null || enemyCombat == null || enemyCombat.isAlive() == false)
		{
			isForceMiss = true;
			
		}
	}

	/// <summary>
	/// There are three outcomes. Without a CombatComponent it only plays the hit effect at the
	/// target's current position or the fixed point. With a forced miss or non-positive damage, a
	/// shielded enemy gets shieldAttacked and an unshielded one may get a miss effect. Otherwise a
	/// shielded enemy gets shieldAttacked, and an unshielded one loses m_damage HP and shows the
	/// effect at its hurt point. Every path marks the shell dead with a 3-second delay.
	/// </summary>
	void ProcessEnd()
	{
		float r = Random.value;
		m_isDead = true;
		GameUtils.SetVisible(m_shellMesh, false);
		follow_particle.SetActive(false);
        if (enemyCombat == null)
        {
			if(m_target != null)
			{
				hit_particle.transform.position = m_target.position;
				hit_particle_small.transform.position = m_target.position;
				PlayHitParticle();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, transform.position);
			}
			else
			{
				hit_particle.transform.position = m_targetPosition;
				hit_particle_small.transform.position = m_targetPosition;
				PlayHitParticle();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, transform.position);
			}
			
			m_deadDelay = 3.0f;
			return;
        }
		if(isForceMiss || m_damage <= 0)
		{
			if(enemyCombat.m_isShield)
			{
				enemyCombat.shieldAttacked();
			
			}
			else if(enemyCombat.CheckCanPlayMissP())
            {
                enemyCombat.AddMissP();
				hasPlayMissP = true;
            }
		}
		else
		{
			if(enemyCombat.m_isShield)
			{
				enemyCombat.shieldAttacked();
			}
			else
			{
				enemyCombat.addHp(-m_damage, true);
				hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
				hit_particle_small.transform.position = enemyCombat.m_hurtPoint.transform.position;
				PlayHitParticle();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_gunboat", false, 4, transform.position);
			}
		}
		m_deadDelay = 3.0f;



	}

	/// <summary>
	/// With neither a target transform nor a non-zero point, the shell removes itself from the
	/// owner's buffer and returns; Vector3.zero therefore counts as "no point".
	/// </summary>
	public void Init (Vector3 startPos, Transform target, Vector3 targetPos, float speed, FVOctopusShell follow = null)
	{
		if(target == null && targetPos == Vector3.zero)
		{
			m_mother.RemoveShootObjBuff(this);
			return ;
		}
		m_targetPosition = targetPos;
		// 速度
		m_vSpeed = 0.09f + UnityEngine.Random.Range(-0.01f, 0.01f);

		// init position
		transform.position = startPos;
		m_target = target;
		m_speed = speed;

		// calc impact pos
		if(follow == null )
		{

			float spreadRangeBase = 0.1f;
			float spreadRangeExtra = 0.25f;
			Vector2 spread = Vector2.zero;
			float randX = UnityEngine.Random.Range(-1.0f, 1.0f);
			if(randX > 0.0f){
				spread.x = spreadRangeBase + (spreadRangeExtra - spreadRangeBase) * randX;
			}else{
				spread.x = -spreadRangeBase + (spreadRangeExtra - spreadRangeBase) * randX;
			}

			float randY = UnityEngine.Random.Range(-1.0f, 1.0f);
			if(randY > 0.0f){
				spread.y = spreadRangeBase + (spreadRangeExtra - spreadRangeBase) * randY;
			}else{
				spread.y = -spreadRangeBase + (spreadRangeExtra - spreadRangeBase) * randY;
			}
			float r = UnityEngine.Random.value;
			if(m_target != null)
			{
				m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
			}
			else{
				m_impactPoint = m_targetPosition;
			}
		}else{

			// A following shell keeps the same offset from the leader's target point as its start
			// has from the leader's position, so the shells land in a parallel pattern.
			m_targetPosition = follow.m_targetPosition + startPos - follow.transform.position;
		}


		startY = startPos.y;
		transform.LookAt(m_targetPosition);
		// Flight time is straight-line distance over speed; for example, 8 units at speed 0.8 give
		// 10 seconds.
		m_lifetime = (m_targetPosition - startPos).magnitude / speed;

		// Choosing a = -2v/T makes v*T + a*T²/2 equal zero, so the shell is back at startY exactly
		// when the lifetime ends.
		m_vAcc = -(2 * m_vSpeed / m_lifetime);

		if(m_target != null){
			enemyCombat = m_target.GetComponent<CombatComponent>();
		}
		isForceMiss = false;
		follow_particle.particleSystem.Play();
	}
		
		
	/// <summary>
	/// A camera LOD value above 310 plays the small hit effect, and anything else plays the full
	/// one.
	/// </summary>
	public void PlayHitParticle()
	{
		float dis = MainCameraController.Instance.curLodInfo.flod;
		if(dis > 310)
		{
			hit_particle_small.particleSystem.Play();
		}
		else
		{
			hit_particle.particleSystem.Play();
		}
	}
}
