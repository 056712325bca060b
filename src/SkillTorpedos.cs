/*
 * A pooled torpedo that travels in a straight line at a fixed speed from its start point to an
 * impact point. When the travel time computed in Init runs out, it either damages the target and
 * plays the hit effect or plays the miss effect, then despawns 1.5 s later. Init must be called
 * after each spawn, because Update does nothing while isEnable is false.
 */
using UnityEngine;

public class SkillTorpedos : MonoBehaviour {
	private GameObject miss_particle;
	private GameObject hit_particle;
	private GameObject follow_particle;
	public GameObject miss_p_prefab;
	public GameObject hit_p_prefab;
	public GameObject follow_p_prefab;
	private CombatComponent enemyCombat;
	private Transform m_target;
	private Vector3 m_impactPoint;
	private float m_vSpeed;
	private float m_lifetime;
	private float m_t;
	private Transform mytransform;
	private bool isEnable;
	private float startY;
	private Vector3 flyforward;
	private float m_speed;
	public float m_vAcc;
	public float m_hAcc;
	public int m_damage;
	public bool isForceMiss;
	public void OnSpawn(object sender, System.EventArgs e) {
		m_t = 0;
	}
	/// <summary>
	/// Restores the torpedo mesh hidden on arrival, so a reused instance is visible again.
	/// </summary>
	public void OnDespawn(object sender,System.EventArgs e) {
		GameUtils.SetVisible(mytransform.FindChild("Torpedo").gameObject,true);
		miss_particle.particleSystem.Stop();
		hit_particle.particleSystem.Stop();
		// The follow effect exists only if CustomResManager.optmizeFightFX was off at Awake, so
		// every use of it is null-checked.
		if(follow_particle) {
			follow_particle.particleSystem.Stop();
		}
	}
	void Awake() {
		miss_particle = Instantiate(miss_p_prefab) as GameObject;
		miss_particle.particleSystem.Stop();
		miss_particle.transform.parent = transform;
		hit_particle = Instantiate(hit_p_prefab) as GameObject;
		hit_particle.particleSystem.Stop();
		hit_particle.transform.parent = transform;
		if(!CustomResManager.optmizeFightFX) {
			follow_particle = Instantiate(follow_p_prefab) as GameObject;
			follow_particle.transform.parent = transform;
			follow_particle.particleSystem.Stop();
		}
		mytransform = transform;
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
	}
	void Update() {
		if(!isEnable) {
			return;
		}
		CheckTarget();
		m_t += Time.deltaTime;
		mytransform.Translate(flyforward*m_speed * Time.deltaTime,Space.World);
		
		if(m_t >= m_lifetime) {
			isEnable = false;
			PoolManager.Despawn(gameObject,1.5f);
			GameUtils.SetVisible(gameObject.transform.FindChild("Torpedo").gameObject,false);
			if(follow_particle) {
				follow_particle.particleSystem.Stop();
			}
			float i = Random.value;
			// A negative damage or a lost target shows a miss. A damage of 0 still takes the hit
			// branch.
			if(m_damage < 0 || isForceMiss) {
				miss_particle.transform.position =GameUtils.GetVector3AssinHeight(m_impactPoint,0.1f);
				miss_particle.particleSystem.Play();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big",false,6,transform.position);
			} else {
				enemyCombat.addHp(-m_damage,true);
				hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
				hit_particle.particleSystem.Play();
				SoundManager.PlayRandom2DSound("sfx_bat_missile_support_explosion",false,4,transform.position);
			}
		}
	}
	private void CheckTarget() {
		if(isForceMiss) {
			return;
		}
		// Once set, the miss is latched for the rest of the flight.
		if(m_target == null || enemyCombat == null || !enemyCombat.isAlive()) {
			isForceMiss = true;
		}
	}
	public void Init(Vector3 startPos,Transform target,float speed,int damage) {
		// With no target, the object is despawned at once and no flight starts.
		if(target == null) {
			PoolManager.Despawn(gameObject);
			return;
		}
		m_vSpeed = 0;
		m_hAcc = 0.5f;
		m_speed = speed;
		transform.position = startPos;
		Vector2 point = Random.insideUnitCircle;
		// Only damaging torpedoes aim at the target's centre. The others land at a random point
		// within 0.25 of it.
		if(damage > 0) {
			m_impactPoint =GameUtils.GetVector3NoHeight(target.position);
		} else {
			m_impactPoint.Set(target.position.x+point.x/4,0,target.position.z + point.y/4);
		}
		transform.LookAt(GameUtils.GetVector3AssinHeight(m_impactPoint,transform.position.y));		
		m_target = target;
		mytransform = transform;
		// Travel time is the horizontal distance at start height divided by speed. Example: 3
		// units at speed 1.5 gives 2 s.
		m_lifetime = (GameUtils.GetVector3AssinHeight(m_impactPoint,transform.position.y) - startPos).magnitude/m_speed;
		// The vertical acceleration that would bring the start height to 0 in m_lifetime, from y0
		// + a t²/2 = 0.
		m_vAcc = -(transform.position.y*2) / (m_lifetime*m_lifetime);
		isEnable = true;
		flyforward = transform.forward.normalized;
		startY = transform.position.y;
		m_damage = damage;
		isForceMiss = false;
		enemyCombat = m_target.GetComponent<CombatComponent>();
		if(follow_particle) {
			follow_particle.particleSystem.Play();
		}
	}
}
