/*
 * Fires plane shells or torpedoes taken from a pool, then runs an idle loop. When the attack
 * animation ends it stops it and waits 1 to 1.5 seconds, then picks a new target, aims at it and
 * replays the attack. Spawned projectiles share one static container created lazily under the
 * fight effects root.
 */
using UnityEngine;

public class UVPlaneShootTorpedos : UVShootBase
{
    public Transform shootPoint;
	static Transform allBullets;

    public bool m_isPlaneShell = false;

    /// <summary>
    /// Shared by every instance and re-created if the container object has been destroyed.
    /// </summary>
    Transform  planeBulletParent
	{
	    get
	    {
            if (allBullets == null)
		    {
                allBullets = new GameObject("AllPlaneBullets").transform;
                allBullets.transform.parent = ContainerMgr.Instance.FightFX;
		    }
		    return allBullets;
	    }
	}

	public override void ShootTargetByAnim(GameObject target)
	{
        if (!m_enable)
            return;

		//selected target
		if (target == null)
		{
            SelectTarget();
			
			if (m_target != null)
				transform.LookAt(m_target.transform.position);
		}else{
			m_target = target.transform;
		}

        GameObject new_fire;
	    if (m_isPlaneShell)
	    {
            new_fire = PoolManager.Spawn("planeshell",false);
	    }
	    else
	    {
            new_fire = PoolManager.Spawn("torpedo",false);
	    }
        
		new_fire.transform.parent = planeBulletParent;

		new_fire.transform.localScale = transform.localScale;

        // Only plane shells are initialised and given a sound here; the torpedo branch just
        // spawns, parents and scales the object.
        if (m_isPlaneShell)
        {
            new_fire.GetComponent<Shell>().Init(transform.position, m_target, 0.2f, 0, 0);
            SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, transform.position);
        }
	}

	protected  void Awake()
	{
        // Unity calls this Awake, which hides the base one, so it must call base.Awake to fill
        // m_anim, m_aim and m_move before Update reads m_anim.
        base.Awake();
	}
	
	void InitParticle()
	{
	}

	void Update(){
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd) {
			m_anim.PlayStop(false);

			//逾时的时候再记录，否则不会等待idle的那段时间
			m_idleWaitTime = Random.Range (1f,1.5f);
		}

		UpdateWaitIdle ();
	}

	void UpdateWaitIdle(){
    
		// Zero or below, such as the -1 set here and in Awake, means no countdown is running.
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

}
