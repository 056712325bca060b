/*
 * Fires a single pooled torpedo from the ship's own position each time ShootTargetByAnim is
 * called, with a muzzle effect only when a special effect is set. After the attack animation ends,
 * it idles 1.5 to 2 seconds before selecting a target and attacking again. Torpedoes are parented
 * under one shared container, registered in the base class's shot buffer and given their path
 * through FVSubmarineTorpedo.Init. Unity's Update drives the idle cycle unless isPassiveUpdate is
 * set; an outside caller then uses SelfUpdate, which also advances the shot buffer.
 */
using UnityEngine;

public class FVShootTorpedos : FVNormalShipShootBase
{
    public Transform shootPoint;
    public GameObject Shootparticleprefab;
    private ParticleSystem shootparticles;

    /// <summary>
    /// Static, shared by every instance of this class; torpedoParent creates it on first use under
    /// the fight effects container.
    /// </summary>
    private static Transform allShells;
    private Transform torpedoParent
    {
        get
        {
            if (allShells == null)
            {
                allShells = new GameObject("AllTopedos").transform;
                allShells.transform.parent = ContainerMgr.Instance.FightFX;
            }
            return allShells;
        }
    }

    public MissileType missileType;

    public override void ShootTargetByAnim(GameObject target)
    {
        if (!m_enable)
        {
            return;
        }
        // A null argument always triggers a fresh SelectTarget, replacing any current target; an
        // explicit argument is used as given.
        if (target == null)
        {
            SelectTarget();
            if (m_target != null)
            {
                m_handle.m_aiming.StartAimTarget(m_target);
            }
        }
        else
        {
            m_target = target.transform;
        }
        if (m_targetPosition != Vector3.zero)
        {
            m_handle.m_aiming.StartAimTargetPos(m_targetPosition);
        }
        // There is nothing to aim at, so no torpedo is spawned.
        if (m_target == null && m_targetPosition == Vector3.zero)
        {
            return;
        }
        GameObject shootObject = GetShootObject();
        AddToShootObjBuff(shootObject.GetComponent<FVSubmarineTorpedo>());
        shootObject.GetComponent<FVSubmarineTorpedo>().m_mother = this;
        // m_hideHit follows m_isTower, so tower shots suppress the torpedo's hit effect and sound.
        shootObject.GetComponent<FVSubmarineTorpedo>().m_hideHit = m_isTower;
        shootObject.transform.parent = torpedoParent;
        shootObject.transform.localScale = base.transform.localScale * 5f;
        // The muzzle effect plays only when m_specialEffect is non-zero.
        int showMuzzle = 0;
        if (m_specialEffect != 0)
        {
            showMuzzle = 1;
        }
        int speedScale = 1;
        if (m_isTower)
        {
            speedScale = m_speedScale;
        }
        Vector3 impactPoint = m_targetPosition;
        if (m_targetTroop != null)
        {
            bool hasPoint = m_targetTroop.GetPoint(base.transform.position, m_targetPosition, out impactPoint, missileType);
            if (!hasPoint)
            {
                impactPoint = m_targetPosition;
            }
        }
        // The torpedo starts at the ship rather than at shootPoint, raised by m_targetHeight. Its
        // speed is 0.36 times speedScale, for example 0.72 for a tower with m_speedScale 2.
        shootObject.GetComponent<FVSubmarineTorpedo>().Init(base.transform.position + new Vector3(0f, m_targetHeight, 0f), m_target, impactPoint + new Vector3(0f, m_targetHeight, 0f), 0.36f * (float)speedScale);
        if (showMuzzle > 0)
        {
            GameUtils.TrySetAcitve(shootparticles.gameObject, true);
            shootparticles.Play();
        }
        SoundManager.PlayRandom2DSound("sfx_bat_submarine_fire", false, 4, base.transform.position);
    }

    private void Awake()
    {
        base.Awake();
        InitParticle();
    }

    private void Update()
    {
        if (!isPassiveUpdate)
        {
            if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
            {
                m_anim.PlayStop(false);
                m_idleWaitTime = UnityEngine.Random.Range(1.5f, 2f);
            }
            UpdateWaitIdle();
        }
    }

    public override void SelfUpdate()
    {

        if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
        {
            m_anim.PlayStop(true);
            m_idleWaitTime = UnityEngine.Random.Range(1.5f, 2f);
        }
        UpdateWaitIdle();
        UpdateShootObjBuff();
    }

    /// <summary>
    /// Counts down the random idle delay. When it crosses zero, it sets the timer to -1, selects a
    /// target, turns toward it directly or through m_aim, and replays the attack animation.
    /// </summary>
    private void UpdateWaitIdle()
    {
        if (m_idleWaitTime > 0f)
        {
            m_idleWaitTime -= Time.deltaTime;
            if (m_idleWaitTime <= 0f)
            {
                m_idleWaitTime = -1f;
                SelectTarget();
                if (m_target != null)
                {
                    if (m_aim == null)
                    {
                        base.transform.LookAt(m_target.transform.position);
                    }
                    else
                    {
                        m_aim.StartAimTarget(m_target.transform);
                    }
                }
                m_anim.PlayAttack();
            }
        }
    }

    /// <summary>
    /// Creates the muzzle effect once, attached to shootPoint or placed at the ship when shootPoint
    /// is null, and leaves it stopped and inactive until a shot plays it.
    /// </summary>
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

    public GameObject GetShootObject()
    {
        return PoolManager.Spawn(m_shootObjName, false);
    }

}
