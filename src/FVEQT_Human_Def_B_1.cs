/*
 * Mothership weapon that flies to a random point beside its first target, strikes, waits two
 * seconds and flies back. Only the weapon whose id matches the ship weapon's m_atkIndex moves.
 * PlayAttack records the start pose and picks an angle, and GetCurTargetPos starts the outward
 * move. MoveEnd spawns the hit effect, shows the hp change and starts the two-second backTime.
 * Update then calls AttackFinish for the return, and ReturnEnd remounts the weapon and ends the
 * attack. m_isAttack stays true for that whole cycle, so PlayAttack calls in between are ignored.
 */
using UnityEngine;

public class FVEQT_Human_Def_B_1 : FVMothershipWeaponBase
{
    public FVWeaponMove m_moveCom;//移动组件

    public float radius;
    public GameObject fireObjPrefab;
    public Vector3 curPos;
    public Quaternion curRot;
    public float moveRotate;
    public Vector3 targetCenterPos;
    public Vector3 targetPos;
    public float backTime;
    /// <summary>
    /// Gates ClearTarget: targets survive while the weapon is in flight and are released only once
    /// the strike lands or on spawn.
    /// </summary>
    public bool m_isEndAttack;

    public void Update()
    {
        //逻辑计时器
        if (backTime > 0)
        {
            backTime -= Time.deltaTime;

            if (backTime < 0)
            {
                AttackFinish();
                backTime = -1;
            }
        }
    }

    //播放攻击效果
    public override void PlayAttack()
    {
        if (m_isAttack)
        {
            return;
        }

        radius = 0.1f;

        //实例化的防线，则每次启用
        if (m_isTemp)
        {
            // Temporary instances are activated before the index check, so every weapon in the set
            // is shown, not only the one that attacks.
            gameObject.SetActive(true);
        }

        if (m_id == m_shipWeapon.m_atkIndex)
        {
            if (backTime > 0)
            {
                return;
            }

            m_isEndAttack = false;

            targetCenterPos = m_targets[0];

            curPos = transform.position;

            curRot = transform.rotation;

            // Random angle in radians around the target, from -π to π.
            moveRotate = Random.Range(-Mathf.PI, Mathf.PI);

            GetCurTargetPos();

            m_isAttack = true;
        }
    }

    //获取当前目标
    public void GetCurTargetPos()
    {
        transform.parent = m_motherShip.m_troopHandle.transform;

        // Point on a circle of the given radius around the target, flattened to y=0: centre
        // (5,0,5), angle 0 and radius 0.1 give (5.1,0,5).
        targetPos = new Vector3(targetCenterPos.x + Mathf.Cos(moveRotate) * radius, 0,
       targetCenterPos.z + Mathf.Sin(moveRotate) * radius);

        transform.LookAt(targetPos);

        m_moveCom.MoveToTarget(targetPos, MoveEnd, false);

        SetMove(true);

        SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
    }

    //攻击完成
    public void AttackFinish()
    {
        SoundManager.StopSound(m_explodeSound);

        transform.LookAt(curPos);

        m_moveCom.MoveToTarget(curPos, ReturnEnd, false);

        SetMove(true);
    }

    //结束攻击效果
    public override void EndAttack()
    {
        //实例化的防线，则结束时隐藏
        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }

        m_isAttack = false;
    }

    //弹道移动结束
    public void MoveEnd()
    {
        // Yaw of 270 minus the angle in degrees: an angle of π/2 gives 270-90=180.
        transform.rotation = Quaternion.Euler(new Vector3(0, 270 - moveRotate * 180 / Mathf.PI, 0));

        GameObject go = Instantiate(fireObjPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.rotation = transform.rotation;
        go.transform.localPosition = Vector3.zero;

        Destroy(go, 2f);

        // Update counts this down and starts the return after two seconds, the same span as the
        // hit effect's lifetime.
        backTime = 2;

        //设置血量改变动画
        SetShowSkillHpAnim(m_delHp[0]);

        SoundManager.StopSound(m_playAttackSound);
        SoundManager.PlayBattle2DSound(m_explodeSound, false, go.transform.position);

        SetMove(false);
        m_isEndAttack = true;
        // m_isEndAttack is now true, so this call does clear the targets.
        ClearTarget();
    }

    //返回结束
    public void ReturnEnd()
    {
        transform.parent = m_motherShip.transform;
        transform.localPosition = m_shipWeapon.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        SetMove(false);

        EndAttack();
    }

    //设置技能掉血效果
    public void SetShowSkillHpAnim(long delHp)
    {
        // Uses only the first target troop, group index and hp value.
        if (m_tTroop[0] != null)
        {
            m_tTroop[0].ShowAddHpInfo(m_groupIndex[0], delHp, 1, 0f);
        }

        if (m_tTroop[0] != null && m_targetBuffs.Length > 0)
        {
            m_tTroop[0].CheckShipGroupBuffsShow(m_targetBuffs);
        }
    }

    //对象池激活
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        //初始化时方法
        base.OnSpawn(sender, e);
        m_isEndAttack = true;
        m_moveCom.m_isMove = false;
        m_moveCom.m_callback = null;
        backTime = -1;

        ClearTarget();
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
        // Does nothing mid-flight, because m_isEndAttack is false then.
        ClearTarget();
        base.OnDespawn(sender, e);
        SoundManager.StopSound(m_playAttackSound);
    }

    public override void ClearTarget()
    {
        if (m_isEndAttack)
        {
            base.ClearTarget();
        }
    }


    // DEBUG--------------------------------------------------------

    //播放Debug攻击效果
    public override void PlayAttackDebug()
    {
        if (m_isAttack)
        {
            return;
        }

        // The debug path uses a wider circle of 1 instead of 0.1, and GetCurTargetPosDebug leaves
        // the parent unchanged.
        radius = 1f;

        //实例化的防线，则每次启用
        if (m_isTemp)
        {
            gameObject.SetActive(true);
        }

        if (m_id == m_shipWeapon.m_atkIndex)
        {
            if (backTime > 0)
            {
                return;
            }

            m_isEndAttack = false;

            targetCenterPos = m_targets[0];

            curPos = transform.position;

            curRot = transform.rotation;

            moveRotate = Random.Range(-Mathf.PI, Mathf.PI);

            GetCurTargetPosDebug();

            m_isAttack = true;
        }
    }

    //获取当前目标Debug
    public void GetCurTargetPosDebug()
    {
        targetPos = new Vector3(targetCenterPos.x + Mathf.Cos(moveRotate) * radius, 0,
               targetCenterPos.z + Mathf.Sin(moveRotate) * radius);

        transform.LookAt(targetPos);

        m_moveCom.MoveToTarget(targetPos, MoveEnd, false);

        SetMove(true);

        SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
    }
}
