/*
 * Launches a pooled destroyer missile from a ship at its target and repeats the shot on a timer.
 * ShootTargetByAnim records the target and spawns the missile under a shared parent. It
 * initialises the missile from the shoot point, or the ship's position, toward the target
 * transform and position raised by m_targetHeight, then plays the muzzle particles and a fire
 * sound. PlayDefendAttack fires and sets isPlayAttack. The next update turns that flag into a
 * random wait of 3 to 3.5 s, and when the wait elapses UpdateWaitIdle calls PlayDefendAttack
 * again. Update drives this unless isPassiveUpdate is set, in which case SelfUpdate runs it and
 * also advances the shot buffer.
 */
using UnityEngine;

public class FVDefendShootMissiles : FVNormalShipShootBase
{
	public Transform shootPoint;

	public GameObject Shootparticleprefab;

	private ParticleSystem shootparticles;

	private bool isPlayAttack;

	/// <summary>
	/// Static, so every instance shares one container; it is created the first time a missile needs
	/// it, under the fight effects container.
	/// </summary>
	private static Transform allShells;

	private Transform missileParent
	{
		get
		{
			if (allShells == null)
			{
				allShells = new GameObject("AllMissiles").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}

	public override void ShootTargetByAnim(GameObject target)
	{
		if (!m_enable)
		{
			return;
		}
		// A null argument keeps the previously stored target.
		if (target != null)
		{
			m_target = target.transform;
		}
		// Fires when there is a target transform or a non-zero target position; with neither,
		// nothing is launched.
		if (!(m_target == null) || !(m_targetPosition == Vector3.zero))
		{
			GameObject missileObject = GetMissileObject();
			AddToShootObjBuff(missileObject.GetComponent<FVDestroyerMissile>());
			missileObject.GetComponent<FVDestroyerMissile>().m_mother = this;
			missileObject.transform.parent = missileParent;
			// Missiles are sized at three times this ship's scale.
			missileObject.transform.localScale = base.transform.localScale * 3f;
			if (shootPoint != null)
			{
				missileObject.GetComponent<FVDestroyerMissile>().Init(shootPoint.position + new Vector3(0f, m_targetHeight, 0f), m_target, m_targetPosition + new Vector3(0f, m_targetHeight, 0f), 0.4f);
			}
			else
			{
				missileObject.GetComponent<FVDestroyerMissile>().Init(base.transform.position + new Vector3(0f, m_targetHeight, 0f), m_target, m_targetPosition + new Vector3(0f, m_targetHeight, 0f), 0.4f);
			}
			GameUtils.TrySetAcitve(shootparticles.gameObject, true);
			shootparticles.Play();
			SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", loop: false, 4, base.transform.position);
		}
	}

	private void UpdateWaitIdle()
	{
		if (m_idleWaitTime > 0f)
		{
			m_idleWaitTime -= UnityEngine.Time.deltaTime;
			if (m_idleWaitTime <= 0f)
			{
				// Parking the timer at -1 stops the countdown until the next shot re-arms it.
				m_idleWaitTime = -1f;
				PlayDefendAttack();
			}
		}
	}

	private void Awake()
	{
		base.Awake();
		InitParticle();
	}

	private void InitParticle()
	{
		shootparticles = (UnityEngine.Object.Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
		shootparticles.transform.parent = shootPoint;
		if (shootPoint != null)
		{
			shootparticles.transform.position = shootPoint.position;
		}
		else
		{
			shootparticles.transform.position = base.transform.position;
		}
		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject, false);
	}

	private void Update()
	{
		if (isPassiveUpdate)
		{
			return;
		}
		if (isPlayAttack)
		{
			// The flag set by PlayDefendAttack is turned into the next wait here, so the following
			// shot comes 3 to 3.5 s after this one.
			m_idleWaitTime = UnityEngine.Random.Range(3f, 3.5f);
			isPlayAttack = false;
		}
		UpdateWaitIdle();
	}

	public override void SelfUpdate()
	{
		if (isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(3f, 3.5f);
			isPlayAttack = false;
		}
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}

	public override void PlayDefendAttack()
	{
		if (m_target == null)
		{
			ShootTargetByAnim(null);
		}
		else
		{
			ShootTargetByAnim(m_target.gameObject);
		}
		isPlayAttack = true;
	}

	public GameObject GetMissileObject()
	{
		return PoolManager.Spawn(m_shootObjName, false);
	}
}
