/*
 * Launches a pooled missile from shootPoint, or from the boat itself when shootPoint is unset, and
 * plays a muzzle particle and a sound. It then runs the same idle loop as the other shooters: a
 * finished attack animation starts a 1 to 1.5 second wait, after which a new target is chosen,
 * aimed at and attacked.
 */
using UnityEngine;

public class UVShootMissiles : UVShootBase
{
    public Transform shootPoint;

	public GameObject Shootparticleprefab;

	private ParticleSystem shootparticles;

	
	static Transform allShells;

    Transform  missileParent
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
            return;

		//selected target
		if (target == null)
		{
			// An existing target is kept; a new one is selected only when none is held.
			if (m_target == null){
            	SelectTarget();
				if (m_target != null)
					transform.LookAt(m_target.transform.position);
			}
		}else{
			m_target = target.transform;
		}
		
		GameObject new_fire = PoolManager.Spawn("missile",false);
        // Missiles spawn at five times the boat's scale.
        new_fire.transform.localScale = transform.localScale * 5;
		new_fire.transform.parent = missileParent;

        int afterDamageEffect = 0;
        if (m_specialEffect != 0) {
            afterDamageEffect = 1;
        }


		if(shootPoint != null){
		  new_fire.GetComponent<Missile>().Init(shootPoint.position,m_target,0.4f,0,afterDamageEffect);
        }else{
		  new_fire.GetComponent<Missile>().Init(transform.position,m_target,0.4f,0,afterDamageEffect);
        }

		// particle
		GameUtils.TrySetAcitve(shootparticles.gameObject,true);
		(shootparticles).Play();
        SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, transform.position);
	}

	/// <summary>
	/// Aims through m_aim when the boat has one, otherwise snaps with LookAt; PlayAttack then
	/// starts the animation whose end Update watches.
	/// </summary>
	void UpdateWaitIdle(){
    
		if (m_idleWaitTime > 0) {
			m_idleWaitTime = m_idleWaitTime - Time.deltaTime;
			if (m_idleWaitTime <= 0) {

                //选择目标
                m_idleWaitTime = -1;
                SelectTarget();

                //将方向固定到目标上面
                if (m_target != null)
                {
                    if (m_aim == null)
                    {
                        transform.LookAt(m_target.transform.position);
                    }
                    else
                    {
                        m_aim.StartAimTarget(m_target.transform);
                    }
                }

				//开始攻击
				m_anim.PlayAttack();
				
				return;
			}
		}
		
	}

	protected  void Awake()
	{
        base.Awake();
		
		InitParticle();
	}
	
	void InitParticle()
	{
        shootparticles = ((GameObject)Instantiate(Shootparticleprefab)).GetComponent<ParticleSystem>();
		// Parented to shootPoint so the effect follows it; with shootPoint unset it sits at the
		// scene root, placed once at the boat's position.
		shootparticles.transform.parent = shootPoint;

        if (shootPoint != null)
            shootparticles.transform.position = shootPoint.position;
        else
            shootparticles.transform.position = transform.position;

		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject,false);


	}

	void Update(){
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd) {
			m_anim.PlayStop(false);
			m_idleWaitTime = Random.Range (1.0f,1.5f);
		}

		UpdateWaitIdle ();
	}

}
