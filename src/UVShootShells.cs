/*
 * Shell-firing shooter that runs a fire-and-wait loop. The attack animation calls
 * ShootTargetByAnim, which keeps or picks a target and then spawns one pooled shell per shoot
 * point, plays the muzzle particle and a sound. Update sees the attack animation end, stops it and
 * starts a random 2 to 3 second idle. When the idle runs out, it reselects and aims at a target
 * and plays the attack again. All instances share one lazily created parent for spawned shells
 * under FightFX.
 */
using UnityEngine;
using System;

public class UVShootShells : UVShootBase
{
    public Transform[] shootPoints;
    public GameObject Shootparticleprefab;
    private ParticleSystem shootparticles;
    /// <summary>
    /// Static, so every shooter of this class puts its shells under the same object.
    /// </summary>
    static Transform allShells=null;
    Transform shellParent
    {
        get{
            if(allShells==null)
            {
                allShells=new GameObject("AllShells").transform;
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
           // With no target given, an existing m_target is kept and a new one is chosen only when
           // there is none; an explicit target always replaces it.
           if(m_target==null)
           {
                SelectTarget();
                if(m_target!=null)
                {
                    transform.LookAt(m_target.transform.position);
                }
           }
        }
        else
        {
            m_target = target.transform;
        }
        if(m_target == null)
        {
            return;
        }



        for(int i=0;i<shootPoints.Length;i++)
        {
            // One shell per shoot point, scaled to three times this shooter's local scale; toMust
            // becomes 1 whenever m_specialEffect is non-zero.
            GameObject shellObj = PoolManager.Spawn("shell");
            shellObj.transform.parent = shellParent;
            shellObj.transform.localScale = this.transform.localScale*3;
            int toMust = 0;
            if(m_specialEffect!=0)
                toMust=1;
            shellObj.GetComponent<Shell>().Init(shootPoints[i].position, m_target, 0.8f,0,toMust);
        }
        GameUtils.TrySetAcitve(shootparticles.gameObject, true);
        shootparticles.Play();
        SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire",false,4,this.transform.position);
    }
    void UpdateWaitIdle()
    {
        // A positive value means idle time is counting down; setting -1 after firing makes the
        // countdown trigger once until Update starts a new one.
        if(m_idleWaitTime>0)
        {
            m_idleWaitTime-= Time.deltaTime;
            if(m_idleWaitTime<=0)
            {
                SelectTarget();
                if(m_target!=null)
                {
                    if(m_aim==null)
                        transform.LookAt(m_target.transform.position);
                    else
                        m_aim.StartAimTarget(m_target.transform);
                }
                m_idleWaitTime=-1;

                m_anim.PlayAttack();   
            }
        }
    }
    protected void Awake()
    {
        // The base class setup runs first, then the muzzle particle is built.
        base.Awake();
        InitParticle();
    }
    void InitParticle()
    {
        shootparticles = (GameObject.Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
        // Needs at least two shoot points; if element 1 is null, the particle sits at this
        // object's position instead.
        shootparticles.transform.parent = shootPoints[1];
        if(shootPoints[1] != null)
        {
            shootparticles.transform.position = shootPoints[1].position;
        }
        else
        {
            shootparticles.transform.position = this.transform.position;
        }
        // Kept stopped and inactive until the first shot turns it on.
        shootparticles.Stop();
        GameUtils.TrySetAcitve(shootparticles.gameObject, false);
    }
    void Update()
    {
        if(m_anim.isPlayAttack && m_anim.m_isPlayEnd)
        {
            m_anim.PlayStop(true);
            m_idleWaitTime=(UnityEngine.Random.Range(2f,3f));
        }
        UpdateWaitIdle();
    }
}
