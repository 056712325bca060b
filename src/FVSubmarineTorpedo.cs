/*
 * Moves a pooled torpedo in a straight line toward a target transform or a fixed position. When
 * its travel time runs out, it plays a hit or miss effect and marks itself dead. Init sets the
 * start, the heading and a lifetime equal to distance divided by speed; Update or SelfUpdate then
 * advances it each frame, with an optional ballistic dive to a fixed underwater height. OnSpawn
 * resets per-use state because the same object is reused from the pool, while the effect objects
 * made in InitAllParticle stay attached to it between uses.
 */
using System;
using UnityEngine;

public class FVSubmarineTorpedo : FVNormalShipShootObjBase
{
	private GameObject miss_particle;

	private GameObject hit_particle;

	private GameObject follow_particle;

	public GameObject miss_p_prefab;

	public GameObject hit_p_prefab;

	public GameObject follow_p_prefab;

	private Transform m_target;

	private Vector3 m_impactPoint;

	private Vector3 m_targetPosition;

	private float m_speed;

	private float m_lifetime;

	private float m_t;

	private bool isForceMiss;

	private float startY;

	private float underOceanY;

	private float v_speed;

	private float v_acc;

	private bool m_needGetDown;

	private Vector3 m_forward;

	private GameObject m_torpedoMesh;

	private bool hasPlayMissP;

	/// <summary>
	/// Follows the firing ship, so the torpedo is moved by Update or by SelfUpdate in step with
	/// whichever drives its firer.
	/// </summary>
	public bool isPassiveUpdate
	{
		get
		{
			return m_mother.isPassiveUpdate;
		}
	}

	public override void OnSpawn(object sender, EventArgs e)
	{
		base.OnSpawn(sender, e);
		m_t = 0f;
		hasPlayMissP = false;
		GameUtils.SetVisible(m_torpedoMesh, true);
		StopAllParticle();
	}

	public override void OnDespawn(object sender, EventArgs e)
	{
		if (hasPlayMissP)
		{
			hasPlayMissP = false;
		}
	}

	private void Awake()
	{
		Init();
		// Dive constants: the torpedo levels out at height -0.1, starting with upward speed 0.2
		// under acceleration -13.
		underOceanY = -0.1f;
		v_speed = 0.2f;
		v_acc = -13f;
		m_torpedoMesh = cacheTrans.FindChild("UVtorpedo").gameObject;
	}

	public override void InitAllParticle()
	{
		miss_particle = UnityEngine.Object.Instantiate(miss_p_prefab) as GameObject;
		miss_particle.particleSystem.Stop();
		miss_particle.transform.parent = cacheTrans;
		// Hidden-hit shots create no hit effect, so hit_particle stays null; StopAllParticle
		// checks for that.
		if (!m_hideHit)
		{
			hit_particle = UnityEngine.Object.Instantiate(hit_p_prefab) as GameObject;
			hit_particle.particleSystem.Stop();
			hit_particle.transform.parent = cacheTrans;
		}
		// The trail effect is skipped when fight effects are optimised; later code tests
		// follow_particle before using it.
		if (!CustomResManager.optmizeFightFX)
		{
			follow_particle = UnityEngine.Object.Instantiate(follow_p_prefab) as GameObject;
			follow_particle.transform.parent = cacheTrans;
			follow_particle.particleSystem.Stop();
		}
	}

	public void StopAllParticle()
	{
		miss_particle.particleSystem.Stop();
		if (hit_particle != null)
		{
			hit_particle.particleSystem.Stop();
		}
		if ((bool)follow_particle)
		{
			follow_particle.particleSystem.Stop();
		}
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			if (m_isDead)
			{
				UpdateDelayDead();
			}
			else
			{
				CheckTarget();
				m_t += Time.deltaTime;
				cacheTrans.Translate(m_forward * m_speed * Time.deltaTime, Space.World);
				if (m_needGetDown)
				{
					// Height follows y = startY + v t + a t²/2; at t = 0.1 this gives startY +
					// 0.02 - 0.065 = startY - 0.045. Pitch is the angle of vertical speed 0.2 -
					// 13t against forward speed. Both are clamped to level travel at underOceanY,
					// which also ends the dive.
					float height = startY + v_speed * m_t + m_t * m_t * v_acc / 2f;
					float pitch = Mathf.Atan((v_speed + m_t * v_acc) / m_speed) * Mathf.Rad2Deg;
					if (height < underOceanY)
					{
						height = underOceanY;
						m_needGetDown = false;
						pitch = 0f;
					}
					Vector3 euler = new Vector3(0f - pitch, cacheTrans.rotation.eulerAngles.y, cacheTrans.rotation.eulerAngles.z);
					Quaternion rotation = Quaternion.Euler(euler);
					cacheTrans.rotation = rotation;
					cacheTrans.position = new Vector3(cacheTrans.position.x, height, cacheTrans.position.z);
				}
				// Reaching the lifetime means the torpedo has covered the distance to the target
				// position.
				if (m_t >= m_lifetime)
				{
					ProcessEnd();
				}
			}
		}
	}

	public override void SelfUpdate()
	{
		// Same per-frame step as Update, for when the firing ship drives updates itself.
		if (m_isDead)
		{
			UpdateDelayDead();
			return;
		}
		CheckTarget();
		m_t += Time.deltaTime;
		cacheTrans.Translate(m_forward * m_speed * Time.deltaTime, Space.World);
		if (m_needGetDown)
		{
			float height = startY + v_speed * m_t + m_t * m_t * v_acc / 2f;
			float pitch = Mathf.Atan((v_speed + m_t * v_acc) / m_speed) * Mathf.Rad2Deg;
			if (height < underOceanY)
			{
				height = underOceanY;
				m_needGetDown = false;
				pitch = 0f;
			}
			Vector3 euler = new Vector3(0f - pitch, cacheTrans.rotation.eulerAngles.y, cacheTrans.rotation.eulerAngles.z);
			Quaternion rotation = Quaternion.Euler(euler);
			cacheTrans.rotation = rotation;
			cacheTrans.position = new Vector3(cacheTrans.position.x, height, cacheTrans.position.z);
		}
		if (m_t >= m_lifetime)
		{
			ProcessEnd();
		}
	}

	private void CheckTarget()
	{
		// Once the target transform is gone, the shot is flagged as a forced miss; only Init
		// clears the flag.
		if (!isForceMiss && m_target == null)
		{
			isForceMiss = true;
		}
	}

	private void ProcessEnd()
	{
		// Marks the torpedo dead and hides its mesh; from then on each frame only runs
		// UpdateDelayDead, with a 3-second delay set at the end.
		m_isDead = true;
		float randomValue = UnityEngine.Random.value;
		GameUtils.SetVisible(m_torpedoMesh, false);
		if ((bool)follow_particle)
		{
			follow_particle.particleSystem.Stop();
		}
		if (m_target != null)
		{
			// With a live target, a roll above 0.3 (about 70% of shots) plays the hit effect at
			// the target. The rest play a miss effect near it and shake its UVHurtAnim if it has
			// one.
			if (UnityEngine.Random.Range(0f, 1f) > 0.3f)
			{
				if (!m_hideHit)
				{
					hit_particle.transform.position = m_target.position;
					hit_particle.particleSystem.Play();
					SoundManager.PlayRandom2DSound("sfx_bat_hit_by_submarine", false, 4, base.transform.position);
				}
			}
			else
			{
				float low = 0.02f;
				float high = 0.05f;
				Vector3 missOffset = Vector2.zero;
				float rollX = UnityEngine.Random.Range(-1f, 1f);
				// Each axis offset lies 0.02 to 0.05 from the target, on the side given by the
				// roll's sign. A roll of 0.5 gives 0.02 + 0.03 × 0.5 = 0.035; a roll of -0.5 gives
				// -0.035.
				missOffset.x = ((!(rollX > 0f)) ? (0f - low + (high - low) * rollX) : (low + (high - low) * rollX));
				float rollY = UnityEngine.Random.Range(-1f, 1f);
				missOffset.y = ((!(rollY > 0f)) ? (0f - low + (high - low) * rollY) : (low + (high - low) * rollY));
				miss_particle.transform.position = m_target.position + missOffset;
				miss_particle.particleSystem.Play();
				SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6, base.transform.position);
				UVHurtAnim component = m_target.GetComponent<UVHurtAnim>();
				if (component != null)
				{
					component.StartHurtShake();
				}
			}
		}
		else if (!m_hideHit)
		{
			// Without a target, the hit effect plays at the level target position.
			hit_particle.transform.position = m_targetPosition;
			hit_particle.particleSystem.Play();
			SoundManager.PlayRandom2DSound("sfx_bat_hit_by_submarine", false, 4, base.transform.position);
		}
		m_deadDelay = 3f;
	}

	public void Init(Vector3 startPos, Transform target, Vector3 targetPos, float speed)
	{
		// With nothing to aim at, the torpedo removes itself from the firer's shot buffer and
		// keeps its previous state.
		if (target == null && targetPos == Vector3.zero)
		{
			m_mother.RemoveShootObjBuff(this);
			return;
		}
		base.transform.position = startPos;
		startY = base.transform.position.y;
		m_target = target;
		m_speed = speed;
		float low = 0.1f;
		float high = 0.25f;
		Vector2 v = Vector2.zero;
		float rollX = UnityEngine.Random.Range(-1f, 1f);
		v.x = ((!(rollX > 0f)) ? (0f - low + (high - low) * rollX) : (low + (high - low) * rollX));
		float rollY = UnityEngine.Random.Range(-1f, 1f);
		v.y = ((!(rollY > 0f)) ? (0f - low + (high - low) * rollY) : (low + (high - low) * rollY));
		float value = UnityEngine.Random.value;
		// A target transform overrides targetPos. Its position is flattened to ground height, and
		// the heading point is then lifted to the start height so the torpedo travels level.
		if (m_target != null)
		{
			m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
		}
		else
		{
			m_impactPoint = targetPos;
		}
		m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint, base.transform.position.y);
		base.transform.LookAt(m_targetPosition);
		// Lifetime is travel time: 7.2 units at speed 0.36 gives 20 seconds.
		m_lifetime = (m_targetPosition - startPos).magnitude / speed;
		isForceMiss = false;
		if ((bool)follow_particle)
		{
			follow_particle.particleSystem.Play();
		}
		// Travel starts level; the dive in Update runs only while m_needGetDown is true.
		m_needGetDown = false;
		// The heading is captured once, so the torpedo does not steer if the target moves.
		m_forward = base.transform.forward;
	}
}
