/*
 * Drives a world boss laser attack. StartAttack arms m_attackTimes times m_atkTime volleys and
 * turns the boss model and handle toward the first target. UpdateAttack begins a burst each time
 * m_interval elapses, and UpdateSonInterval fires sub-shots at the offsets in m_sonIntervals. Each
 * sub-shot spawns a pooled laser at the m_shootPoint entry for that sub-shot and aims at the first
 * target. The laser carries zero damage when the troop's GetPoint intercepts it.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVWorldBossDefendShoot : FVMotherShipShootBase
{
    public float[] m_sonIntervals;       //连续发射子弹间隔（即子弹出射起始点不同）
    public int m_sonIntIndex;
    public float m_sonT;

    public int m_atkArea;
    /// <summary>
    /// Multiplier on the volley count; SetAtkTime changes it, and despawn restores 1.
    /// </summary>
    public int m_atkTime;

    public bool m_isAddAtk;

    public bool m_isNpc;
    public int m_NpcIndex;

    public MissileType m_missileType;

    public override MissileType missileType
    {
        get
        {
            return m_missileType;
        }
    }

    /// <summary>
    /// Resolved through the handle's world boss handle each time it is read; null when either link
    /// is missing.
    /// </summary>
    public ForDemoFakeBase myBase
    {
        get
        {
            if(m_handle != null && m_handle.m_worldBossHandle != null)
            {
                return m_handle.m_worldBossHandle.myBase;
            }
            return null;
        }
    }

    void Awake()
    {
        m_atkNum = 0;
        m_atkArea = 0;
        m_atkTime = 1;
        InitShootObjBuffSize(15);//攻击激光
        m_sonT = -1f;
        m_isAddAtk = false;
        m_NpcIndex = 0;
    }

    public void UpdateAttack()
	{
		if (m_atkNum <= 0)
			return;
		m_t += Time.deltaTime;
		if (m_t > m_interval)
		{
			m_t = 0;
			m_atkNum --;

            m_sonT = 0f;
            m_sonIntIndex = 0;
		}
	}

    public void UpdateSonInterval()
    {
        if (m_sonT < 0f)
            return;
        m_sonT += Time.deltaTime;
        // Offsets count from the burst start, so a long frame can fire several sub-shots in one
        // call.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
                m_sonIntIndex++;
            }
            else
            {
                break;
            }
        }
        if (m_sonIntIndex >= m_sonIntervals.Length)
            m_sonT = -1f;
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;

        int atkIndex = 0;
        if(m_sonIntIndex > 1 && m_targets.Count > 1)
        {
            atkIndex = 1;
        }

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
		shootObj.transform.parent = FVMotherShipShootObj;
        // m_shootPoint is indexed by sub-shot, so it needs at least as many entries as
        // m_sonIntervals.
        shootObj.transform.position = m_shootPoint[m_sonIntIndex].position;
        FVMotherShipLaserControl shootScript = shootObj.GetComponent<FVMotherShipLaserControl>();

        Vector3 target = m_targets[0];
        bool isPot = false;
        if (m_tTroop[0] != null)
        {
            isPot = m_tTroop[0].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[0], out target, missileType);
            if (!isPot)
            {
                target = m_targets[0];
            }
        }
        shootScript.m_beIntercepted = isPot;

        shootScript.Init(target, m_shootPoint[m_sonIntIndex].position, this);
        shootScript.m_delHp = m_delHp[0];
        // An intercepted laser is still spawned and buffered, but it deals no damage.
        if(isPot)
        {
            shootScript.m_delHp = 0;
        }
        shootScript.m_groupIndex = m_groupIndex[0];
        shootScript.m_tTroop = m_tTroop[0];
        shootScript.m_showNum = 1;
        shootScript.skillTime = 1;
        m_showTimes--;
        AddToShootObjBuff(shootScript);
    }

    void Update()
    {
        if (isPassiveUpdate)
            return;
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public void LookAtTarget()
    {
        if(myBase != null && m_targets.Count > 0 && myBase.mesh != null)
        {
            // The target's height is not flattened here, so the mesh and the handle can tilt
            // toward it.
            myBase.mesh.transform.LookAt(m_targets[0]);
            m_handle.transform.LookAt(m_targets[0]);
        }
    }

    public override void StartAttack()
    {
        // Example: m_attackTimes 2 and m_atkTime 3 give 6 volleys.
        m_atkNum = m_attackTimes * m_atkTime;

        m_t = 0;
        m_showTimes = m_targets.Count;

        LookAtTarget();
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        m_atkNum = 0;
        m_sonT = -1f;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        m_atkTime = 1;
        m_isAddAtk = false;

        m_NpcIndex = 0;
    }

    public void SetAtkTime(int num = 1)
    {
        m_atkTime = num;
    }

    public void SetAtkNum(bool isAddAtk)
    {
        m_isAddAtk = isAddAtk;
    }

    public void SetAtkArea(int area)
    {
        m_atkArea = area;
    }

    public void SetNpcAtk(int index = 1)
    {
        // Turns a 1-based index into a 0-based one, clamping 0 or less to 0. Example: 3 gives 2,
        // while 1 and -1 both give 0.
        if(index <= 0)
        {
            m_NpcIndex = 0;
        }
        else
        {
            m_NpcIndex = index - 1;
        }
    }
}
