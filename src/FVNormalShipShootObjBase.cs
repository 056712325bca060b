/*
 * Base for a shot or summoned object owned by an FVNormalShipShootBase, with pool spawn hooks and
 * a countdown that asks the owner to remove it.
 */
using System;
using UnityEngine;
public class FVNormalShipShootObjBase : MonoBehaviour
{
    public FVNormalShipShootBase m_mother;

    public bool m_isDead;
    public float m_deadDelay;

    public Transform cacheTrans;

    public bool m_hideHit;

    public virtual void SelfUpdate()
    {
    }

    /// <summary>
    /// Each call subscribes the pool handlers again, so this should run once per object.
    /// </summary>
    public void Init()
    {
        cacheTrans = transform;
        m_isDead = false;
        m_deadDelay = -1;

        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;
        InitAllParticle();
    }

    public virtual void InitAllParticle()
    {

    }

    public void UpdateDelayDead()
    {
        // A negative delay means no removal is pending. Example: 0.5 with 0.2 s frames goes 0.3,
        // 0.1, then below 0 on the third frame, when the owner despawns this object.
        if (m_deadDelay < 0)
        {
            return;
        }
        m_deadDelay -= Time.deltaTime;
        if (m_deadDelay < 0)
        {
            m_deadDelay = -1;
            m_mother.RemoveShootObjBuff(this);
        }
    }

    public virtual void OnSpawn(object sender, System.EventArgs e)
    {
        m_hideHit = false;
        m_isDead = false;
        m_deadDelay = -1;
    }

    public virtual void OnDespawn(object sender, System.EventArgs e)
    {
    }
}
