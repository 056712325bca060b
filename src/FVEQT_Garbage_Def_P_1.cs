/*
 * Moves one of a mothership's paired shield emitters out to a protection point beside its troop,
 * spawns a shield between the two points, and later brings the emitter back. PlayAttack picks the
 * right point for id 0 and the left point for id 1, records where the emitter started, and starts
 * a move. That move's end callback, ShieldMoveEnd, builds the shield and registers protection on
 * the troop. EndAttack reverses this with an animated return, EndAttackImmediately does it at
 * once, and both finish in ShieldReturnEnd. m_weaponCom is set during PlayAttack and must be
 * non-null before either end method runs.
 */
using UnityEngine;

public class FVEQT_Garbage_Def_P_1 : FVMothershipWeaponBase
{
    public FVMotherShipWeapon m_weaponCom;//母舰武器组件
    public MapBattleBoatUVAnim m_anim;//武器动画
    public FVShipWeaponDirComponent m_dir;//武器朝向组件
    public FVWeaponMove m_moveCom;//武器移动组件

    public Vector3 curPos;//当前位置
    public Vector3 targetPos;//目标位置
    public Vector3 m_posR;//武器位置右侧
    public Vector3 m_posL;//武器位置左侧
    public GameObject m_shieldObjPrefab;//护盾预制件
    public GameObject m_shieldObj;//护盾对象
    public GameObject m_weapon;//武器对象
    public Material m_matL;//左侧材质
    public Material m_matR;//右侧材质
    public string m_shieldSound;//音效
    public ShieldType m_shieldType;//护盾类型

    /// <summary>
    /// Fixed shield scale used only by the debug path; the live path derives its scale from the gap
    /// between the two protection points in GetShieldObjScale.
    /// </summary>
    public float m_shieldObjScaleDebug = 3.15f;//护盾Debug缩放

    public override ShieldType shieldType
    {
        get
        {
            return m_shieldType;
        }
    }

    //初始化id
    public override void Init(int id)
    {
        base.Init(id);
    }

    /// <summary>
    /// id 0 gets m_matL and id 1 gets m_matR; any other id keeps its current material.
    /// </summary>
    public void SetSelfMat()
    {
        if (m_id == 0)
        {
            m_weapon.renderer.material = m_matL;
        }
        else if (m_id == 1)
        {
            m_weapon.renderer.material = m_matR;
        }
    }

    //播放Debug攻击效果
    public override void PlayAttackDebug()
    {
        if (m_isTemp)
        {
            gameObject.SetActive(true);
        }

        // The debug path uses m_posR and m_posL as they already stand on the component rather than
        // reading them from the troop.
        if (m_id == 0)
        {
            targetPos = m_posR;
        }
        else if (m_id == 1)
        {
            targetPos = m_posL;
        }

        // Exact Vector3 equality; when the emitter already sits on its target, no sound plays and
        // no move starts.
        if (transform.position == targetPos)
        {
            return;
        }

        // Recorded so EndAttack knows where to send the emitter back.
        curPos = m_shipWeapon.m_weaponCurPos[m_id];

        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);

        m_moveCom.MoveToTarget(targetPos, ShieldMoveEndDebug, false);

        SetMove(true);
    }

    //播放攻击效果
    public override void PlayAttack()
    {
        // If the weapon captured by an earlier call is still protected for this race, the shield
        // is already up and the call is ignored.
        if (m_weaponCom != null && m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace))
        {
            return;
        }

        m_weaponCom = m_motherShip.m_weapon;

        // Another emitter already protects this race, so m_weaponCom is cleared and OnDespawn
        // skips the teardown of a shield this emitter never raised.
        if (m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace))
        {
            m_weaponCom = null;
            return;
        }

        if (m_isTemp)
        {
            gameObject.SetActive(true);
        }

        // Protection points are read from the troop on each live call and kept in the fields that
        // ShieldMoveEnd and GetShieldObjScale read later.
        m_posR = m_motherShip.m_troopHandle.proRPos;
        m_posL = m_motherShip.m_troopHandle.proLPos;

        if (m_id == 0)
        {
            targetPos = m_posR;
        }
        else if (m_id == 1)
        {
            targetPos = m_posL;
        }

        if (transform.position == targetPos)
        {
            return;
        }

        // Parented to the protected troop during the move so the emitter follows it.
        transform.parent = m_weaponCom.m_handle.m_troopHandle.transform;

        curPos = m_shipWeapon.m_weaponCurPos[m_id];

        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);

        m_moveCom.MoveToTarget(targetPos, ShieldMoveEnd, true);

        SetMove(true);
    }

    //结束攻击效果
    public override void EndAttack()
    {
        if (m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }

        m_shieldObj = null;

        // Returns to the position captured when the attack started; ShieldReturnEnd runs on
        // arrival.
        m_moveCom.MoveToTarget(curPos, ShieldReturnEnd, true);

        // Protection is withdrawn at once, before the return move finishes.
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);

        SetMove(true);
    }

    //结束攻击无动画
    public void EndAttackImmediately()
    {
        if (m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }

        m_shieldObj = null;

        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);

        ShieldReturnEnd();
    }



    //对象池回收
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        // Only an emitter that raised protection in PlayAttack is torn down, and clearing
        // m_weaponCom afterwards lets the next spawn start fresh.
        if (m_weaponCom != null)
        {
            EndAttackImmediately();
            m_weaponCom = null;
        }

        if (m_moveObj != null)
        {
            m_moveObj.SetActive(false);
        }

        m_isAttack = false;
    }

    //对象池激活
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        //初始化时方法
        base.OnSpawn(sender, e);

        m_moveCom.m_isMove = false;
        m_moveCom.m_callback = null;
    }

    //镜像翻转
    public void SetFilp(Quaternion q)
    {

    }

    //取消镜像翻转
    public void ResetFilp()
    {

    }

    //护盾移动结束
    public void ShieldMoveEndDebug()
    {
        Vector3 p;

        // p lies one quarter of the way from the right point toward the left. With R=(4,0,0) and
        // L=(0,0,0) the midpoint is (2,0,0), so id 0 gives (3,0,0) and id 1 gives (1,0,0). This
        // debug version also lifts p to the emitter's current height.
        if (m_id == 0)
        {
            p = (m_posR + (m_posL + m_posR) / 2) / 2 + new Vector3(0, transform.position.y, 0);
        }
        else
        {
            p = (((m_posL + (m_posL + m_posR) / 2) / 2) + new Vector3(0, transform.position.y, 0));
        }

        //生成护盾
        m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
        m_shieldObj.transform.rotation = transform.rotation;
        m_shieldObj.transform.localScale = Vector3.one * m_shieldObjScaleDebug;
        // The debug shield is a child of the emitter, unlike the live one, and is positioned after
        // parenting so p stays a world position.
        m_shieldObj.transform.parent = transform;

        //改变护盾位置
        m_shieldObj.transform.position = p;

        SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);

        SetMove(false);
    }

    //护盾移动结束
    public void ShieldMoveEnd()
    {
        transform.parent = m_motherShip.m_troopHandle.transform;
        // Yaw is taken from the troop so the shield faces the same way as the protected troop.
        transform.rotation = Quaternion.Euler(0, m_weaponCom.m_handle.m_troopHandle.rotate, 0);

        Vector3 p;

        if (m_id == 0)
        {
            p = (m_posR + (m_posL + m_posR) / 2) / 2;
        }
        else
        {
            p = (((m_posL + (m_posL + m_posR) / 2) / 2));
        }

        //生成护盾
        m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
        m_shieldObj.transform.rotation = transform.rotation;
        m_shieldObj.transform.localScale = Vector3.one * GetShieldObjScale();

        //改变护盾位置
        m_shieldObj.transform.position = p;

        // Registers this emitter as the troop's protector for its race with its shield type;
        // EndAttack and EndAttackImmediately undo this with ShieldType.None.
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(true, m_equRace, this, m_id, shieldType);

        SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);

        SetMove(false);
    }

    public override void SetShieldObjEulerAngles(Vector3 eulerAngles)
    {
        if (m_shieldObj != null)
        {
            m_shieldObj.transform.eulerAngles = eulerAngles;
        }
    }

    public float GetShieldObjScale()
    {
        // Four times the gap between the two protection points: points 2 apart give a scale of 8.
        float dis = (Vector3.Distance(m_posR, m_posL)) * 2 * 2;

        return dis;
    }

    //护盾返回结束
    public void ShieldReturnEnd()
    {
        // Puts the emitter back in its mounted slot on the mothership, at the position
        // GetWeaponPos returns for this part and id.
        transform.parent = m_motherShip.transform;
        transform.localPosition = m_weaponCom.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        SetMove(false);

        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }
    }
}
