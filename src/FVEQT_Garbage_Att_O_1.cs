/*
 * Runs the same fly-out, burn, fly-back cycle as the other weapons of this kind. The landing
 * radius depends on whether the troop has a battleFieldChapter, and the effect and wait are fixed
 * at 3 seconds. PlayAttack records the start, picks a random angle and starts the move. MoveEnd
 * spawns the fire effect and starts backTime. Update triggers AttackFinish, and ReturnEnd restores
 * the weapon to its slot and calls EndAttack. m_isEndAttack gates ClearTarget so the target data
 * survives until MoveEnd.
 */
using UnityEngine;


public class FVEQT_Garbage_Att_O_1 : FVMothershipWeaponBase {
    public FVWeaponMove m_moveCom;
    public float radius;
    public GameObject fireObjPrefab;
    public Vector3 curPos;
    public Quaternion curRot;
    public float moveRotate;
    public Vector3 targetCenterPos;
    public Vector3 targetPos;
    public float backTime;
    public bool m_isEndAttack;


	public void Update () {
        // The value -1 marks idle, and setting it back to -1 stops a repeated AttackFinish.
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
    
    /// <summary>
    /// The debug path never assigns targetCenterPos, so it aims at whatever centre was stored last.
    /// </summary>
    public override void  PlayAttackDebug(){
        if(m_isAttack)
        {
            return;    
        }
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
            curPos = m_shipWeapon.m_weaponCurPos[m_id];
            curRot = transform.rotation;
            moveRotate = Random.Range(-3.1415927f, 3.1415927f);
            GetCurTargetPosDebug();
            
            m_isAttack = true;

        }
    }
    
    public override void  PlayAttack (){
        if(m_isAttack)
        {
            return;    
        }
        // 0.4 applies when a battlefield chapter is set, otherwise 1.0.
        if( m_motherShip.m_troopHandle.battleFieldChapter != null)
        {
            radius = 0.4f;
        }
        else
        {
            radius = 1.0f;
        }
        
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        // Only the slot at m_atkIndex flies, and not while a return is pending.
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
            // The random angle in radians picks the landing point on the circle.
            moveRotate = Random.Range(-3.1415927f, 3.1415927f);
            GetCurTargetPos();
            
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
    
    public void GetCurTargetPos()
    {
        // The weapon moves under the troop's transform until ReturnEnd reparents it.
        transform.parent = m_motherShip.m_troopHandle.transform;
        // Example: centre (0,0,0), angle π, radius 0.4 gives about (-0.4,0,0), with height 0.
        targetPos = new Vector3(targetCenterPos.x + Mathf.Cos(moveRotate) * radius, 0, targetCenterPos.z + Mathf.Sin(moveRotate) * radius);
        m_moveCom.MoveToTarget(targetPos, new FVWeaponMove.MoveEndCallback(MoveEnd));
        SetMove(true);
        SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
    }
    
    public void AttackFinish()
    {
        SoundManager.StopSound(m_explodeSound);
        // Flies back to the slot position stored at attack start.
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
        // Faces 270° minus the angle in degrees; an angle of 0 gives 270°.
        transform.rotation = Quaternion.Euler(new Vector3(0, 270-moveRotate * 180f / Mathf.PI, 0));
        GameObject go;
        go = Instantiate(fireObjPrefab) as GameObject;
        go.transform.parent = transform;
        go.transform.rotation = transform.rotation;
        go.transform.localPosition = Vector3.zero;
        // The 3 s effect lifetime matches the 3 s backTime, so the fire disappears as the return
        // begins.
        Destroy(go, 3.0f);
        backTime = 3.0f;
        SetShowSkillHpAnim(m_delHp[0]);
        SoundManager.StopSound(m_playAttackSound);
        SoundManager.PlayBattle2DSound(this.m_explodeSound,false, go.transform.position);
        SetMove(false);
        // Lets ClearTarget release targets now that damage has been shown.
        m_isEndAttack = true;
        ClearTarget();
    }
    
    public void ReturnEnd()
    {
        // Restores mothership parenting, the slot position and zero rotation before ending.
        transform.parent = m_motherShip.transform;
        transform.localPosition = m_shipWeapon.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0,0);
        SetMove(false);
        EndAttack();
    }
    
    public void SetShowSkillHpAnim(long delHp)
    {
        if(m_tTroop[0] != null){
            m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], delHp,1);
        }
        if(m_tTroop[0] != null && m_targetBuffs.Length > 0)
        {
            m_tTroop[0].CheckShipGroupBuffsShow(m_targetBuffs);
        }
    }
    
    /// <summary>
    /// Clears any stale move and callback from a previous use of the pooled instance.
    /// </summary>
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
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
    /// Does nothing while an attack is running, so MoveEnd can still read the targets.
    /// </summary>
    public override void ClearTarget()
    {
        if(m_isEndAttack)
        {
            base.ClearTarget();
        }
    }
}
