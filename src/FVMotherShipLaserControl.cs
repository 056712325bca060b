/*
 * Runs a pooled laser beam. Init aims the beam at a target and stretches it along z. UpdateLaser
 * then holds it at a fixed start point for m_tCount seconds, shrinks it over m_disapT and asks the
 * mother to remove it. In skill mode, InitSkillInfo splits the damage into half-second ticks.
 * UpdateSkillHpInfo reports each tick to the target troop and heals the own ship by the fraction
 * m_add. Either Update or an owner's SelfUpdate drives it.
 */
using UnityEngine;
using System;

public class FVMotherShipLaserControl : FVMotherShipShootObjBase
{
    void Awake()
    {
        cacheTrans = transform;
        m_interval = 0;
        // Awake sets isSkill, so every instance, subclasses included, runs the damage-tick logic.
        isSkill = true;

        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new EventHandler( OnSpawn );
        poolObject.Despawned += new EventHandler( OnDespawn );
    }

    /// <summary>
    /// Clears the timer, the tick state and the disappearing flag, so a reused pooled beam starts a
    /// fresh lifetime.
    /// </summary>
    public void OnSpawn( System.Object sender, EventArgs e ) {
        m_t = 0f;
        ResetSkillInfo();
        needDisap = false;
    }

    public void OnDespawn( System.Object sender, EventArgs e ) {
    }

    public void Init(Vector3 target,Vector3 startTrans, FVMotherShipShootBase mother)
    {
        // The hit effect is loaded once per instance and kept as a child at local z 2 across
        // spawns.
        if(m_specialLaserExplodeObj == null)
        {
            m_specialLaserExplodeObj = Instantiate(BundleManager.Instance.GetObject("laser_effect_01hit01")) as GameObject;
            m_specialLaserExplodeObj.transform.parent = transform;
            m_specialLaserExplodeObj.transform.localPosition = new Vector3(0, 0, 2);
            m_specialLaserExplodeObj.SetActive(false);
        }

        // The normal hit effect shows when the beam is not intercepted, and the special one shows
        // when it is.
        if(m_laserExplodeObj != null && m_specialLaserExplodeObj != null)
        {
            GameUtils.TrySetAcitve(m_laserExplodeObj, !m_beIntercepted);
            GameUtils.TrySetAcitve(m_specialLaserExplodeObj, m_beIntercepted);
        }

        m_startTrans = startTrans;

        cacheTrans.LookAt(target);

        // A target 10 units away gives z scale 5, and the particle length scale gets m_dis = -35.
        m_scale=(target-cacheTrans.position).magnitude/2;

        m_dis = -7 * m_scale;
        cacheTrans.localScale = new Vector3(1, 1, m_scale);
        if (m_pControl != null)
        {
            ((ParticleSystemRenderer)m_pControl.renderer).lengthScale = m_dis;
        }

        m_mother = mother;
    }


    public void InitSkillInfo(FVTroopGroupHandle troop, long delHp, int groupIndex, FVMotherShipHandle selfShip = null, float add = 0)
    {
        if (isSkill)
        {
            // For example, m_tCount 2.3 gives 4 ticks, and delHp 1000 becomes 250 per tick.
            // m_tCount must be at least 0.5; otherwise skillTime is 0 and the long division
            // throws.
            skillTime = (int)Mathf.Floor(m_tCount / 0.5f);
            m_tTroop = troop;
            m_delHp = delHp/skillTime;
            m_groupIndex = groupIndex;
            m_selfShip = selfShip;
            // A random first delay of 0 to 0.2 s staggers the ticks of beams fired together.
            m_interval = UnityEngine.Random.Range(0, 0.2f);
            m_add = add;
        }
        
    }

    public void ResetSkillInfo()
    {
        if (isSkill)
        {
            m_tTroop = null;
            m_selfShip = null;
            m_delHp = 0;
            m_groupIndex = 0;
            skillTime = 0;
            m_interval = 0;
            m_add = 0;
        }
    }

    public void ResetScale(Vector3 startTrans, FVMotherShipShootBase mother)
    {
        m_startTrans = startTrans;
        cacheTrans.localScale = Vector3.one;

        m_mother = mother;
    }

    public void UpdateLaser()
    {
        m_t += Time.deltaTime;
        // The beam is pinned to the start point stored by Init or ResetScale every frame, whatever
        // its parent does.
        cacheTrans.position = m_startTrans;

        if (!needDisap)
        {
            // In the first phase the beam stays full size; m_t is reset so it then counts time
            // inside the fade.
            if (m_t > m_tCount)
            {
                needDisap = true;
                m_t = 0;
            }
        }
        else
        {

            if (m_t > m_disapT)
            {

                // When the fade ends, the beam leaves the mother's buffer. If ticks remain,
                // exactly one more is reported, and the reset stops any further ticks.
                m_mother.RemoveShootObjBuff(this);
                
                if (skillTime > 0 && isSkill)
                {
                    m_tTroop.ShowSkillHpInfo(m_groupIndex, m_delHp, 1);

                    if (m_selfShip != null)
                    {
                        m_selfShip.SetAddHp((long)Mathf.Ceil(m_delHp * m_add));
                    }
                }
                ResetSkillInfo();

                if (m_disapParticle != null)
                {
                    // The vanish particle is simulated 0.1 s ahead so it starts already in motion,
                    // and it is destroyed after 1 s.
                    GameObject pa = Instantiate(m_disapParticle) as GameObject;
                    pa.transform.position = cacheTrans.position;
                    pa.particleSystem.Simulate(0.1f);
                    pa.particleSystem.Play();
                    GameObject.Destroy(pa, 1);
                }
                return;
            }
            // With m_disapT 0.5 and m_t 0.25, t is 0.5. Beams fired from above thin in x and z and
            // keep y; others thin in x and y and keep their length.
            float t = Mathf.Lerp(1f, 0f, m_t / m_disapT);
            if (isFromUp)
            {
                cacheTrans.localScale = new Vector3(t, 1, t);
            }
            else
            {
                cacheTrans.localScale = new Vector3(t, t, m_scale);
            }
        }
        
    }

    void Update()
    {
        if (isPassiveUpdate) return;

        UpdateLaser();

        if (isSkill)
        {
            UpdateSkillHpInfo();
        }
    }

    public override void SelfUpdate()
    {
        UpdateLaser();

        if (isSkill)
        {
            UpdateSkillHpInfo();
        }
    }

    void UpdateSkillHpInfo()
    {
        // Ticks stop as soon as the fade begins; any leftover tick is handled in UpdateLaser.
        if (needDisap)
            return;


        if (skillTime > 0)
        {
            m_interval -= Time.deltaTime;

            if (m_interval < 0)
            {
                skillTime--;
                m_tTroop.ShowSkillHpInfo(m_groupIndex, m_delHp, 1);

                if (m_selfShip != null)
                {
                    m_selfShip.SetAddHp((long)Mathf.Ceil(m_delHp * m_add));
                }

                // The fixed 0.5 s gap matches the divisor that sized skillTime in InitSkillInfo.
                m_interval = 0.5f;

                // The buff display is triggered once, with the first tick, and then disabled by
                // setting m_buffID to -1.
                if (isNeedCheckBuff && m_tTroop != null && m_buffID > 0)
                {
                    m_tTroop.CheckShipGroupBuffsShow(m_buffID);
                    m_buffID = -1;
                }
            }
        }

        
    }

    /// <summary>
    /// Does nothing here; the multi-beam subclass overrides it.
    /// </summary>
    public virtual void SetMoreLaserShow(int index)
    {
        
    }

    public float m_tCount = 0;
    public float m_disapT = 0;
    public float m_scale = 1;
    public float m_dis = 0;
    public bool needDisap = false;
    public ParticleSystem m_pControl = null;
    public Vector3 m_startTrans;
    public GameObject m_disapParticle = null;
    public bool isFromUp = false;
    public FVMotherShipHandle m_selfShip = null;

    public int skillTime = 0;

    public float m_interval = 0;
    public float m_add = 0;
    public GameObject m_laserExplodeObj;
    private GameObject m_specialLaserExplodeObj;
    public GameObject m_specialLaserExplodeObjDebugPrefab;
}
