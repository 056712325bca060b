/*
 * Torpedo shooter with the same fire-and-wait loop as the shell shooter, but with a 1.5 to 2
 * second idle. Each animation-driven shot spawns one pooled torpedo from this object's own
 * position. With no target given it reselects a target every time. The muzzle particle plays only
 * when the shot is marked special. Spawned torpedoes share a static parent created lazily under
 * FightFX.
 */
using UnityEngine;
using System;

public class UVShootTorpedos : UVShootBase
{
    public Transform shootPoint;
    public GameObject Shootparticleprefab;
    private ParticleSystem shootparticles;
    /// <summary>
    /// A static field belongs to its own class, so this parent is separate from the shell
    /// shooter's.
    /// </summary>
    static Transform allShells=null;

    Transform torpedoParent
    {
        get{
            if(allShells==null)
            {
                allShells=new GameObject("AllTopedos").transform;
                allShells.transform.parent=ContainerMgr.Instance.FightFX;
            }
            return allShells;
        }
    }
    
    public override void ShootTargetByAnim(GameObject target)
    {
        if(!m_enable)
            return;

        if(target == null)
        {
            SelectTarget();
           
            if(m_target!=null)
            {
                transform.LookAt(m_target.transform.position);
            }
        }
        else
        {
            m_target = target.transform;
        }

        // The torpedo starts at transform.position and is scaled to five times this shooter's
        // local scale; shootPoint only places the muzzle particle.
        GameObject shellObj = PoolManager.Spawn("torpedo");
        shellObj.transform.parent = torpedoParent;
        shellObj.transform.localScale = this.transform.localScale*5;
        int toMust = 0;
        if(m_specialEffect!=0)
            toMust=1;
        shellObj.GetComponent<Torpedo>().Init(transform.position, m_target, 0.24f,0,toMust);
        // Flash and particle only for special shots, when toMust is 1.
        if(toMust>0)
        {
            GameUtils.TrySetAcitve(shootparticles.gameObject, true);
            shootparticles.Play();
        }
        SoundManager.PlayRandom2DSound("sfx_bat_submarine_fire",false,4,this.transform.position);
    }
    protected void Awake()
    {
        base.Awake();
        InitParticle();
    }

    void Update()
    {
        if(m_anim.isPlayAttack && m_anim.m_isPlayEnd)
        {
            m_anim.PlayStop(false);
            m_idleWaitTime=(UnityEngine.Random.Range(1.5f,2f));
        }
        UpdateWaitIdle();
    }
    void UpdateWaitIdle()
    {
        if(m_idleWaitTime>0)
        {
            m_idleWaitTime-= Time.deltaTime;
            if(m_idleWaitTime<=0)
            {
                // Cleared before retargeting so the countdown fires only once per idle period.
                m_idleWaitTime=-1;
                SelectTarget();
                if(m_target!=null)
                {
                    if(m_aim==null)
                        transform.LookAt(m_target.transform.position);
                    else
                        m_aim.StartAimTarget(m_target.transform);
                }
                
                m_anim.PlayAttack();
            }
        }
    }
    void InitParticle()
    {
        shootparticles = (GameObject.Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
        // If shootPoint is null, the particle is left unparented at this object's position.
        shootparticles.transform.parent = shootPoint;
        if(shootPoint != null)
        {
            shootparticles.transform.position = shootPoint.position;
        }
        else
        {
            shootparticles.transform.position = this.transform.position;
        }
        shootparticles.Stop();
        GameUtils.TrySetAcitve(shootparticles.gameObject, false);
    }
}
