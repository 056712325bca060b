/*
 * Control-type mothership weapon that shows a firing particle and, on the emitter with id 1, a
 * shield effect at the troop centre, then ends both after keepTime seconds. ShowEffect and
 * ShowEffectDebug set curTime to keepTime. Update counts it down, calls EndAttack once it drops
 * below zero, then parks it at -1. The particle is created once and then toggled on and off, while
 * each shield is a fresh instance that is also scheduled for destruction after keepTime.
 */
using UnityEngine;

public class FVEQT_Human_Ctl_P_1 : FVMothershipWeaponBase
{
    public MapBattleBoatUVAnim m_anim;//武器动画
    public FVShipWeaponDirComponent m_dir;//武器朝向组件
    public Vector3 targetPos;                       //目标点
    public GameObject m_shieldObjPrefab;            //护盾预制件
    public GameObject m_shieldObj;                  //护盾对象
    public GameObject m_shootParticlePrefab;        //开火粒子
    public GameObject m_shootParticle;              //开火粒子
    public GameObject m_weapon;                     //武器对象
    /// <summary>
    /// Seconds an effect stays up; also the delayed-destroy time for each shield.
    /// </summary>
    public float keepTime;                          //保持时间
    /// <summary>
    /// Countdown in seconds; Update acts only while it is above zero, and -1 is the parked value
    /// after an end or despawn.
    /// </summary>
    public float curTime;                           //当前时间
    public string m_shieldSound;                    //护盾音效

    public override void Init(int id)
    {
        base.Init(id);
    }

    //逻辑更新
    public void Update()
    {
        //逻辑计时器
        if (curTime > 0)
        {
            curTime -= Time.deltaTime;

            if (curTime < 0)
            {
                EndAttack();
                curTime = -1;
            }
        }
    }

    //播放Debug攻击效果
    public override void PlayAttackDebug()
    {
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, transform.position);

        ShowEffectDebug();
    }

    //播放攻击效果
    public override void PlayAttack()
    {
        if (m_isTemp)
        {
            gameObject.SetActive(true);
        }

        ShowEffect();
    }

    //结束攻击效果Debug
    public override void EndAttackDebug()
    {
        if (m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }

        m_shieldObj = null;

        if (m_shootParticle != null)
        {
            m_shootParticle.SetActive(false);
        }
    }

    //结束攻击效果
    public override void EndAttack()
    {
        if (m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }

        m_shieldObj = null;

        if (m_shootParticle != null)
        {
            m_shootParticle.SetActive(false);
        }
    }

    //结束攻击无动画
    public void EndAttackImmediately()
    {
        if (m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }

        m_shieldObj = null;

        if (m_shootParticle != null)
        {
            m_shootParticle.SetActive(false);
        }
        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }
    }

    //对象池回收
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        // Resetting curTime keeps Update from calling EndAttack on a pooled instance.
        EndAttackImmediately();
        m_isAttack = false;
        curTime = -1;
    }

    //对象池激活
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        //初始化时方法
        base.OnSpawn(sender, e);
    }

    //展示效果
    public void ShowEffect()
    {
        if (m_id == 1)
        {
            // While an effect is running, the id 1 emitter ignores the call entirely, including
            // the particle and the timer reset; other ids restart the timer on every call.
            if (curTime > 0)
            {
                return;
            }

            m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
            m_shieldObj.transform.position = m_motherShip.m_troopHandle.troopCenterPos;

            // The shield removes itself after keepTime on its own; EndAttack destroys it sooner if
            // it still exists.
            Destroy(m_shieldObj, keepTime);

            SoundManager.PlayBattle2DSound(m_explodeSound, false, m_motherShip.m_troopHandle.troopCenterPos);
        }

        curTime = keepTime;

        if (m_shootParticle == null)
        {
            m_shootParticle = Instantiate(m_shootParticlePrefab) as GameObject;
            // Set before parenting, so the particle keeps the weapon's world position and
            // rotation.
            m_shootParticle.transform.position = transform.position;
            m_shootParticle.transform.parent = transform;
            m_shootParticle.transform.rotation = transform.rotation;
        }

        m_shootParticle.SetActive(true);
    }

    //展示效果Debug
    public void ShowEffectDebug()
    {
        if (m_id == 1)
        {
            if (curTime > 0)
            {
                return;
            }

            m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
            // The debug shield uses the preset targetPos instead of the troop centre.
            m_shieldObj.transform.position = targetPos;

            Destroy(m_shieldObj, keepTime);

            SoundManager.PlayBattle2DSound(m_explodeSound, false, m_shieldObj.transform.position);
        }

        curTime = keepTime;

        if (m_shootParticle == null)
        {
            m_shootParticle = Instantiate(m_shootParticlePrefab) as GameObject;
            m_shootParticle.transform.parent = transform;
            m_shootParticle.transform.position = Vector3.zero;
            m_shootParticle.transform.eulerAngles = Vector3.zero;
        }

        m_shootParticle.SetActive(true);
    }
}
