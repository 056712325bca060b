/*
 * Drives a pooled projectile along an arc from a launch point to a target and resolves the hit
 * when it lands. Init fixes the flight time from the distance, the start speed and the horizontal
 * acceleration. It also picks a vertical deceleration so the arc returns to launch height exactly
 * at that time. Update moves it and pitches it along the arc until ProcessEnd applies damage, a
 * miss or a shield hit on the target's CombatComponent. It then plays effects and returns the
 * object to the pool after a delay. The pool's Spawned and Despawned events reset the particles
 * and release the target's miss-effect count.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
	private GameObject miss_particle ;
	
	private GameObject hit_particle ;
	
	private GameObject follow_particle;
	
	//特殊特效
	private GameObject[] specialEffect_particles;
	public int m_specialIndex;
	public GameObject[] specialEffectPrefabs;
	
	
	public GameObject miss_p_prefab ;
	
	public GameObject hit_p_prefab ;
	
	public GameObject follow_p_prefab;
	
	private Transform m_target;
	private Vector3 m_impactPoint;
	private Vector3 m_targetPosition;
	private CombatComponent enemyCombat;
	
	private Transform mytransform;
	private float m_speed;
	private float m_lifetime;
	
	private float m_t;
	
	private bool isEnable;
	private bool isForceMiss;
	
	private int m_damage;
	
	private float m_vSpeed;
	
	private float startY;
	
	public float m_vAcc;
	public float m_hAcc;
	
	private Vector3 flyforward;
	private float m_lastFrameSpeed;
	
	/// <summary>
	/// Set only when ProcessEnd calls AddMissP on the enemy, so OnDespawn calls DecMissP exactly
	/// once for each AddMissP.
	/// </summary>
	private bool hasPlayMissP;//是否需要减少 miss计数 对象池释放 需要清除
	
	//弹药 mesh
	private GameObject m_missileMesh;
	
	/// <summary>
	/// Pool spawn hook: stops every effect left running by the previous use; motion stays off until
	/// Init sets isEnable.
	/// </summary>
	public void OnSpawn(object sender, System.EventArgs e)
	{
		
		m_t = 0;
		hasPlayMissP = false;
		
		GameUtils.SetVisible(m_missileMesh, true);
		
		miss_particle.particleSystem.Stop();
		hit_particle.particleSystem.Stop();
		if(follow_particle)
		{
			follow_particle.particleSystem.Stop();
		}
		
		HideAllSpecial();
		
	}
	
	/// <summary>
	/// Pool despawn hook: clearing isEnable halts Update even if the object is despawned
	/// mid-flight.
	/// </summary>
	public void OnDespawn(object sender, System.EventArgs e)
	{
		
		isEnable = false;
		
		GameUtils.SetVisible(m_missileMesh, true);
		
		miss_particle.particleSystem.Stop();
		hit_particle.particleSystem.Stop ();
		
		if(follow_particle)
		{
			follow_particle.particleSystem.Stop();
		}
		
		if(hasPlayMissP)
		{
			if(enemyCombat != null)
			{
				enemyCombat.DecMissP();
			}
			
			hasPlayMissP = false;
		}
	}
	
	
	//隐藏所有特效
	private void HideAllSpecial()
	{
		for(int i = 0;i < specialEffect_particles.Length;i ++)
		{
			if(specialEffect_particles[i] != null)
			{
				specialEffect_particles[i].particleSystem.Stop();
			}
		}
	}
	
	//显示特效
	private void CheckShowSpecial(int index)
	{
		if(index >= specialEffect_particles.Length)
		{
			Debug.LogError("mistake missile special show" + index);
			return;
		}
		
		if(specialEffect_particles[index] == null)
		{
			specialEffect_particles[index] = Instantiate(specialEffectPrefabs[index]) as GameObject;
			specialEffect_particles[index].transform.position = transform.position;
			specialEffect_particles[index].transform.rotation = transform.rotation;
			specialEffect_particles[index].transform.parent = transform;
		}
		
		specialEffect_particles[index].particleSystem.Play();
	}
	
	
	private void CheckHideSpecial(int index)
	{
		if(index >= specialEffect_particles.Length)
		{
			Debug.LogError("mistake missile special hide" + index);
			return;
		}
		
		if(specialEffect_particles[index] != null)
		{
			specialEffect_particles[index].particleSystem.Stop();
		}
	}
	
	
	/// <summary>
	/// The follow trail is created only when the FX optimisation flag is off, which is why every
	/// use of follow_particle is null-checked.
	/// </summary>
	private void Awake()
	{
		miss_particle = Instantiate(miss_p_prefab) as  GameObject;
		miss_particle.particleSystem.Stop();
		miss_particle.transform.parent = transform;
		
		hit_particle = Instantiate(hit_p_prefab) as GameObject;
		hit_particle.particleSystem.Stop();
		hit_particle.transform.parent = transform;
		
		
		if(!CustomResManager.optmizeFightFX)
		{
			follow_particle = Instantiate(follow_p_prefab) as GameObject;
			follow_particle.transform.parent = transform;
			follow_particle.particleSystem.Stop();
		}
		
		specialEffect_particles = new GameObject[specialEffectPrefabs.Length];
		
		mytransform = transform;
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
		
		m_missileMesh = mytransform.FindChild("UVShell").gameObject;
				
		isEnable = false;
	}
	
	private void Update()
	{
		if(!isEnable)
		{
			return;
		}
		
		CheckTarget();
		
		m_t += Time.deltaTime;
		
		if(m_t >= m_lifetime)
		{
			m_t = m_lifetime;
		}
		
		// Splits this frame's acceleration into two halves: this mid-frame speed sets the pitch,
		// while Translate below uses the speed from the start of the frame.
		float nextFrameFlySpeed = m_lastFrameSpeed + Time.deltaTime * m_hAcc / 2;
		
		mytransform.Translate(flyforward * m_lastFrameSpeed * Time.deltaTime, Space.World);
		
		m_lastFrameSpeed = nextFrameFlySpeed + Time.deltaTime * m_hAcc / 2;
		
		// Height is computed in closed form from m_t rather than integrated, so clamping m_t to
		// m_lifetime lands it exactly back on startY.
		float nextY = startY + m_vSpeed * m_t + m_t * m_t * m_vAcc / 2;
		
		// Pitch is the atan of vertical over horizontal velocity, negated because a positive X
		// rotation tilts the nose down in Unity.
		float nextAngle = Mathf.Atan((m_vSpeed + m_t * m_vAcc) / nextFrameFlySpeed) * Mathf.Rad2Deg;
		mytransform.position = new Vector3(mytransform.position.x, nextY, mytransform.position.z);
		Vector3 target = new Vector3(-nextAngle,mytransform.rotation.eulerAngles.y,mytransform.rotation.eulerAngles.z);
		
		Quaternion rotation = Quaternion.Euler(target);
		mytransform.rotation = rotation;
		
		
		if(m_t >= m_lifetime)
		{
			ProcessEnd();
		}
	}
	
	//飞行方向
	private void SetStartRotate()
	{
		// Same pitch formula as Update at m_t = 0, so the first frame does not jump.
		float nextAngle = Mathf.Atan(m_vSpeed / m_speed) * Mathf.Rad2Deg;
		Vector3 target = new Vector3(-nextAngle,mytransform.rotation.eulerAngles.y,mytransform.rotation.eulerAngles.z);
		
		Quaternion rotation = Quaternion.Euler(target);
		mytransform.rotation = rotation;
	}
	
	
	/// <summary>
	/// Once set, isForceMiss stays true for the rest of the flight; only Init clears it.
	/// </summary>
	private void CheckTarget()
	{
		if(isForceMiss)
		{
			return;
		}
		
		if(m_target == null || enemyCombat == null || !enemyCombat.isAlive())
		{
			isForceMiss = true;
		}
	}
	private void ProcessEnd()
	{		
		float random = Random.value;
		
		
		isEnable = false;
		
		// Default despawn delay when no effect plays; branches that start a hit or miss particle
		// raise it to 3 s so the effect can finish.
		float destroyTime = 0.5f;
		
		if(m_specialIndex > 0)
		{
			CheckHideSpecial(m_specialIndex - 1);
		}
		else
		{
			GameUtils.SetVisible(m_missileMesh, false);
			if(follow_particle)
			{
				follow_particle.particleSystem.Stop();
			}
		}
				
		// A target without a CombatComponent gets a purely cosmetic result: a hit effect about 70%
		// of the time, otherwise a miss effect with a hurt shake.
		if(enemyCombat == null)
		{
			//随机出现对目标的miss效果 和在空放的效果
			if(m_target != null)
			{
				if(Random.Range(0f, 1f) > 0.3f)
				{
				
					hit_particle.transform.position = m_target.position;
					hit_particle.particleSystem.Play();
					
					SoundManager.PlayRandom2DSound("sfx_bat_hit_by_destroyer",false,4,transform.position);
				}
				else
				{
					//偏移目标坐标
					float minOffset = 0.02f;
					float maxOffset = 0.05f;
					
					Vector3 offsetVec = Vector2.zero;
					
					float offsetX = Random.Range(-1f, 1f);
					
					// Maps [-1,1] to a magnitude between 0.02 and 0.05 with the sign kept, so the
					// effect never sits exactly on the target; e.g. offsetX = -0.5 gives -0.02 -
					// 0.015 = -0.035.
					if(offsetX > 0)
					{
						offsetVec.x = minOffset + (maxOffset - minOffset) * offsetX;
					}
					else
					{
						offsetVec.x = -minOffset + (maxOffset - minOffset) * offsetX;
					}
					
					
					float offsetY = Random.Range(-1f, 1f);
					
					if(offsetY > 0)
					{
						offsetVec.y = minOffset + (maxOffset - minOffset) * offsetY;
					}
					else
					{
						offsetVec.y = -minOffset + (maxOffset - minOffset) * offsetY;
					}
					
					
					miss_particle.transform.position = m_target.position + offsetVec;
					miss_particle.particleSystem.Play();
					
					SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big",false,6,transform.position);
					
					//被攻击者晃动
					UVHurtAnim uvComponent = m_target.GetComponent<UVHurtAnim>();
					
					if(uvComponent != null)
					{
						uvComponent.StartHurtShake();
					}
				}
			}
			
			PoolManager.Despawn(gameObject, 3f);
			
			return;
		}
		
		// A lost or dead target, or zero damage, is treated as a miss. The miss effect plays only
		// if the enemy allows another one, and that count is released later in OnDespawn.
		if(isForceMiss || m_damage <= 0)
		{
			if(enemyCombat.m_isShield)
			{
				enemyCombat.shieldAttacked();
			}
			else
			{
				if(enemyCombat.CheckCanPlayMissP())
				{
					destroyTime = 3f;
				
					miss_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
					miss_particle.particleSystem.Play();
				
					enemyCombat.AddMissP();
				
					hasPlayMissP = true;
				
					SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big",false,6,transform.position);
				}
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
				destroyTime = 3f;
				//有伤害
				enemyCombat.addHp(-m_damage, true);
			
				hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
				hit_particle.particleSystem.Play();
			
				SoundManager.PlayRandom2DSound("sfx_bat_hit_by_destroyer",false,4,transform.position);
			}
			
		}
		
		PoolManager.Despawn(gameObject, destroyTime);
	}
	
	
	
	/// <summary>
	/// Must be called after spawning to start the flight; a null target despawns the object at
	/// once. specialIndex 0 shows the mesh and follow trail, while N &gt; 0 hides the mesh and
	/// plays specialEffectPrefabs[N-1].
	/// </summary>
	public void Init(Vector3 startPos, Transform target, float speed, int damage, int specialIndex)
	{
		if(target == null)
		{
			PoolManager.Despawn(gameObject);
			return;
		}
		
		//先初始化后用到的值 用于 调整目标坐标
		m_vSpeed = 0.15f + Random.Range(-0.01f, 0.01f);
		
		// The position is set first because m_targetPosition below takes its height from
		// transform.position.y.
		transform.position = startPos;
		m_target = target;
		m_speed = speed;
		
		
		//目标点坐标 做偏移处理
		float minOffset = 0.1f;
		float maxOffset = 0.25f;
		
		Vector2 offsetVec = Vector2.zero;
		float offsetX = Random.Range(-1f, 1f);
		
		if(offsetX > 0)
		{
			offsetVec.x = minOffset + (maxOffset - minOffset) * offsetX;
		}
		else
		{
			offsetVec.x = -minOffset + (maxOffset - minOffset) * offsetX;
		}
		
		
		float offsetY = Random.Range(-1f, 1f);
		
		if(offsetY > 0)
		{
			offsetVec.y = minOffset + (maxOffset - minOffset) * offsetY;
		}
		else
		{
			offsetVec.y = -minOffset + (maxOffset - minOffset) * offsetY;
		}
		
		
		float flagDamage = Random.value;
		
		if(damage > 0)
		{
			m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
		}
		else
		{
			m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);	
		}
		
		
		m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y);
		
		startY = startPos.y;
		
		transform.LookAt(m_targetPosition);
		
		// Solves d = v·t + a·t²/2 for t; m_hAcc must be non-zero. E.g. speed 1, m_hAcc 2, distance
		// 2: sqrt(8 + 1) = 3, so lifetime = (3 - 1) / 2 = 1.
		float vatsqr = Mathf.Sqrt(2 * m_hAcc * (m_targetPosition - startPos).magnitude + m_speed * m_speed);
		
		m_lifetime = (vatsqr - m_speed) / m_hAcc;
		
		// Chosen so that m_vSpeed·T + m_vAcc·T²/2 = 0 at T = m_lifetime; with m_vSpeed 0.15 and T
		// 1 this gives -0.3, which overrides any inspector value.
		m_vAcc = -(2 * m_vSpeed / m_lifetime);
		
		
		m_damage = damage;
		
		enemyCombat = m_target.GetComponent<CombatComponent>();
		
		// The heading is captured once; the missile flies this fixed direction and does not home
		// if the target moves.
		flyforward = transform.forward.normalized;
		
		m_lastFrameSpeed = m_speed;
		
		
		
		isEnable = true;
		isForceMiss = false;

		if(specialIndex > 0)
		{
			GameUtils.SetVisible(m_missileMesh, false);
			CheckShowSpecial(specialIndex - 1);
		}
		else
		{
			GameUtils.SetVisible(m_missileMesh, true);
			if(follow_particle)
			{
				follow_particle.particleSystem.Play();
			}
		}
		
		m_specialIndex = specialIndex;
		
		SetStartRotate();
	}
	
}
