/*
 * Flies one weapon slot from the mothership to a random point near the first target and drops a
 * fire effect there. It shows the target's damage, waits backKeepTime, then flies back and ends.
 * PlayAttack fixes the start pose and a random angle, and GetCurTargetPos starts the outbound
 * move. MoveEnd fires the effect and starts the backTime countdown. Update calls AttackFinish when
 * the countdown runs out. ReturnEnd reparents to the mothership and calls EndAttack. m_isEndAttack
 * gates ClearTarget, so m_targets, m_tTroop and m_delHp stay intact while the weapon is in flight.
 */
using UnityEngine;


public class FVEQT_Emma_Def_B_1 : FVMothershipWeaponBase {
    public FVWeaponMove m_moveCom;
    public float radius;
    public GameObject fireObjPrefab;
    public Vector3 curPos;
    public Quaternion curRot;
    public float moveRotate;
    public Vector3 targetCenterPos;
    public Vector3 targetPos;
    public float backKeepTime;
    public float backTime;
    public bool m_isEndAttack;

	public void Update () {
        // backTime holds -1 when idle. Resetting it to -1 after the crossing stops AttackFinish
        // from running twice. If backKeepTime is zero or less, the countdown never starts.
        if(backTime > 0)
        {
            backTime -= Time.deltaTime;
            if(backTime <0 )
            {
                AttackFinish();
                backTime = -1;
            }
        }
	}


    public override void  PlayAttack (){
        // Ignores a new attack while one is running; EndAttack is the only place that clears the
        // flag.
        if(m_isAttack)
        {
            return;    
        }
        // The small radius lands the weapon almost on the target centre; the debug path uses 1.0.
        radius = 0.1f;
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        // Only the slot matching m_atkIndex flies; other slots are merely activated.
        if(m_id == m_shipWeapon.m_atkIndex)
        {
            // The weapon is still waiting at the target, so this call is dropped.
            if(backTime > 0)
            {
                return ;
            }
            m_isEndAttack = false;
            targetCenterPos = m_targets[0];
            curPos = m_shipWeapon.m_weaponCurPos[m_id];
            curRot = transform.rotation;
            // The angle is in radians over a full circle and sets both the landing offset and the
            // facing in MoveEnd.
            moveRotate = Random.Range(-3.1415927f, 3.1415927f);
            GetCurTargetPos();
            
            m_isAttack = true;

        }
    }
    
    public void GetCurTargetPos()
    {
        // The move runs under the troop's transform; ReturnEnd restores the mothership as parent.
        transform.parent = m_motherShip.m_troopHandle.transform;
        // Example: centre (10,0,5), angle 0, radius 0.1 gives (10.1,0,5). The height is always
        // forced to 0.
        targetPos = new Vector3(targetCenterPos.x + Mathf.Cos(moveRotate) * radius, 0, targetCenterPos.z + Mathf.Sin(moveRotate) * radius);
        m_moveCom.MoveToTarget(targetPos, new FVWeaponMove.MoveEndCallback(MoveEnd));
        SetMove(true);
        // The sound loops, so MoveEnd and OnDespawn must stop it.
        SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
    }
    
    public void AttackFinish()
    {
        SoundManager.StopSound(m_explodeSound);
        // Goes back to the slot position captured when the attack started.
        m_moveCom.MoveToTarget(curPos, new FVWeaponMove.MoveEndCallback(ReturnEnd));
        SetMove(true);
    }

    
    public override void  EndAttack (){
        if(m_isTemp){
            gameObject.SetActive(false);
        }
        m_isAttack = false;
    }
    
    public void MoveEnd()
    {
        // Turns the angle into a yaw in degrees. For example, an angle of π/2 becomes 270 − 90 =
        // 180°.
        transform.rotation = Quaternion.Euler(new Vector3(0, 270-moveRotate * 180f / Mathf.PI, 0));
        GameObject go;
        go = Instantiate(fireObjPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.rotation = transform.rotation;
        go.transform.localPosition = Vector3.zero;
        // The effect lives exactly as long as the wait before the return.
        Destroy(go, backKeepTime);
        backTime = backKeepTime;
        SetShowSkillHpAnim(m_delHp[0]);
        SoundManager.StopSound(m_playAttackSound);
        SoundManager.PlayBattle2DSound(this.m_explodeSound,false, go.transform.position);
        SetMove(false);
        // Flagging the end here lets the following ClearTarget actually clear.
        m_isEndAttack = true;
        ClearTarget();
    }
    
    public void ReturnEnd()
    {
        transform.parent = m_motherShip.transform;
        transform.localPosition = m_shipWeapon.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0,0);
        SetMove(false);
        EndAttack();
    }
    
    public void SetShowSkillHpAnim(long delHp)
    {
        // Only the first target troop and group index are used.
        if(m_tTroop[0] != null)
        {
            m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], delHp,1);
        }
        
        if(m_tTroop[0] != null && m_targetBuffs.Length > 0)
        {
            m_tTroop[0].CheckShipGroupBuffsShow(m_targetBuffs);
        }
    }
    
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        // Resets the move component's state and callback so a pooled instance cannot fire a
        // callback left from its last use.
        m_isEndAttack = true;
        m_moveCom.m_isMove = false;
        m_moveCom.m_callback = null;
        backTime = -1;
        ClearTarget();
    }
    
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        ClearTarget();
        base.OnDespawn(sender, e);
        SoundManager.StopSound(m_playAttackSound);
    }
    
    /// <summary>
    /// During an attack this does nothing, which protects the data MoveEnd still reads.
    /// </summary>
    public override void ClearTarget()
    {
        if(m_isEndAttack)
        {
            base.ClearTarget();
        }
    }
    
    #region Debug
    public override void  PlayAttackDebug(){
        if(m_isAttack)
        {
            return;    
        }
        // The debug target step skips reparenting, yet ReturnEnd still parents the weapon to the
        // mothership.
        radius = 1.0f;
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        if(m_id == m_shipWeapon.m_atkIndex)
        {
            if(backTime > 0)
            {
                return ;
            }
            m_isEndAttack = false;
            targetCenterPos = m_targets[0];
            curPos = m_shipWeapon.m_weaponCurPos[m_id];
            curRot = transform.rotation;
            moveRotate = Random.Range(-3.1415927f, 3.1415927f);
            GetCurTargetPosDebug();
            
            m_isAttack = true;

        }
    }
    

    
    public void GetCurTargetPosDebug()
    {
        targetPos = new Vector3(targetCenterPos.x + Mathf.Cos(moveRotate) * radius, 0, targetCenterPos.z + Mathf.Sin(moveRotate) * radius);
        m_moveCom.MoveToTarget(targetPos, new FVWeaponMove.MoveEndCallback(MoveEnd));
        SetMove(true);
        SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
    }

    #endregion
}
