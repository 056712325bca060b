/*
 * Runs a timed shooting attack at the first target. StartAttack loads a shot count, UpdateAttack
 * fires one PlayAttack per m_interval, and each shot that is not intercepted shows the explosion
 * object at the target. That explosion opens a window tracked by m_explodeTime. During the window,
 * UpdateExplode spawns short-lived m_waterObjPrefab copies around the target every WATER_INTERVAL;
 * when it ends, it hides the shoot and explosion objects and stops both sounds. Negative timers
 * mean idle. Both objects are created once in Awake and reused afterwards.
 */
using UnityEngine;

[AddComponentMenu("MyScript/Boss-息壤之母/FVMonsterMotherShip2Shoot")]
public class FVMonsterMotherShip2Shoot : FVMotherShipShootBase
{
    public GameObject m_shootObjPrefab;
    public GameObject m_shootObj;
    public GameObject m_explodePrefab;
    public GameObject m_explodeObj;

    /// <summary>
    /// Seconds left in the current explosion window; -1, set in Awake and OnDespawn, means no
    /// window is running.
    /// </summary>
    public float m_explodeTime;
    public int m_waterShowTimes;
    public float EXPLODE_TIME;

    public int m_waterNum;
    public float m_waterInterval;
    public float WATER_INTERVAL;

    public GameObject m_waterObjPrefab;

    public string m_explodeSoundName;

    // 导弹类型
    public MissileType m_missileType;

    public override MissileType missileType
    {
        get { return m_missileType; }
    }

    void Awake()
    {
        m_atkNum = 0;
        InitShootObjBuffSize(15);
        m_explodeTime = -1;
        m_waterInterval = -1;

        // Spreads the water bursts evenly over the explosion window: EXPLODE_TIME 3 with
        // m_waterShowTimes 3 gives a burst every 1 second. The value is computed once here, so
        // later changes to either field are not picked up.
        WATER_INTERVAL = EXPLODE_TIME / m_waterShowTimes;

        InitShootAndExplod();
    }

    public void InitShootAndExplod()
    {
        // Parented to the first shoot point at zero offset so it follows the muzzle, and hidden
        // until PlayAttack turns it on.
        m_shootObj = Instantiate(m_shootObjPrefab) as GameObject;
        m_shootObj.transform.parent = m_shootPoint[0];
        m_shootObj.transform.localPosition = Vector3.zero;
        m_shootObj.SetActive(false);

        m_explodeObj = Instantiate(m_explodePrefab) as GameObject;
        // Parented to this object's cached transform; PlayAttack moves it to the target in world
        // space, and spawn and despawn put it back at local zero.
        m_explodeObj.transform.parent = cacheTrans;
        m_explodeObj.SetActive(false);
    }

    public void UpdateExplode()
    {
        if (m_explodeTime < 0)
        {
            return;
        }

        m_explodeTime -= Time.deltaTime;
        // The frame the countdown crosses zero ends the window, but the water countdown below
        // still runs on that same frame.
        if (m_explodeTime < 0)
        {
            if (m_shootObj != null)
            { 
                m_shootObj.SetActive(false);
            }

            if (m_explodeObj != null)
            { 
                m_explodeObj.transform.localPosition = Vector3.zero;
                m_explodeObj.SetActive(false);
            }

            SoundManager.StopSound(m_shootSoundName);
            SoundManager.StopSound(m_explodeSoundName);
        }

        // Water bursts use their own countdown, reloaded to WATER_INTERVAL after each burst, so
        // the first burst comes one interval after the explosion starts.
        m_waterInterval -= Time.deltaTime;

        if (m_waterInterval < 0)
        {
            m_waterInterval = WATER_INTERVAL;
            PlayAttackWater();
        }
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
        {
            return;
        }

        // m_t counts up to m_interval, and each crossing spends one of m_atkNum on a shot. With
        // m_attackTimes 3 there are three shots, the first about m_interval after StartAttack.
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum --;
            PlayAttack();
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        { 
            return;
        }

        // 朝向目标
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        // 发射声效
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        // 激光发射效果
        if (m_shootObj != null)
        {
            m_shootObj.SetActive(true);
        }

        Vector3 t_p = m_targets[0];
        // t_i is true when the first troop's GetPoint reports a point for this shot; with no troop
        // in slot 0 it stays false.
        bool t_i = false;
        if (m_tTroop[0] != null)
        {
            t_i = m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out t_p, missileType);

            if (!t_i)
            {
                t_p = m_targets[0];
            }
        }

        // 激光命中爆炸效果
        if (m_explodeObj != null && !t_i)
        {
            SoundManager.PlayBattle2DSound(m_explodeSoundName, false, m_targets[0]);
            m_explodeObj.transform.position = m_targets[0];
            m_explodeObj.SetActive(true);

            m_explodeTime = EXPLODE_TIME;
            m_waterInterval = WATER_INTERVAL;
        }
    }

    public void PlayAttackWater()
    {
        if (m_targets.Count <= 0 || m_waterObjPrefab == null)
        {
            return;
        }

        // Each burst places m_waterNum copies around the target through GetPosRandomBias with 0.5.
        // Each copy is destroyed after 1.2 seconds, and none of them go through the pool.
        for (int i = 0; i < m_waterNum; i++)
        {
            GameObject t_g = Instantiate(m_waterObjPrefab) as GameObject;
            t_g.transform.position = GetPosRandomBias(m_targets[0], 0.5f);

            // 销毁
            Destroy(t_g, 1.2f);
        }
    }

    void Update()
    {
        // 被动状态不执行处理
        if (isPassiveUpdate)
        { 
            return;
        }

        UpdateAttack();
        UpdateExplode();
    }

    // 被动升级
    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateExplode();
        UpdateShootObjBuff();
    }

    public override void StartAttack()
    {
        // 攻击参数保存
        m_atkNum = m_attackTimes;
        // Arms the shot count and restarts the interval clock; the shots themselves come later
        // from UpdateAttack.
        m_t = 0f;
        m_showTimes = m_targets.Count;
    }

    // 生成的时候调用
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        // Clears pending shots and hides both objects, but leaves the explosion and water timers
        // as they are; OnDespawn is what resets those.
        m_atkNum = 0;
        m_showTimes = 0;

        if (m_shootObj != null)
        {
            m_shootObj.SetActive(false);
        }

        if (m_explodeObj != null)
        {
            m_explodeObj.transform.localPosition = Vector3.zero;
            m_explodeObj.SetActive(false);
        }
    }

    // 回收的时候调用
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();

        if (m_shootObj != null)
        {
            m_shootObj.SetActive(false);
        }

        if (m_explodeObj != null)
        {
            m_explodeObj.transform.localPosition = Vector3.zero;
            m_explodeObj.SetActive(false);
        }

        // -1 marks both timers idle, so UpdateExplode returns at once until the next hit.
        m_explodeTime = -1;
        m_waterInterval = -1;
    }
}
