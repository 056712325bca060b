/*
 * Raises a shield around the mothership's troop and reports it to the troop handle as protection
 * for this weapon's race. PlayAttack takes the mothership's weapon component. It stops early if
 * the troop is already protected for m_equRace; otherwise it calls ShieldMoveEnd at once.
 * ShieldMoveEnd spawns the shield at the troop centre and registers this weapon through
 * SetWeaponBaseProtect. EndAttack removes the shield, clears the protection and leaves a short
 * broken-shield effect behind. EndAttackImmediately and OnDespawn tear everything down with no
 * effect, and both depend on m_weaponCom being set.
 */
using UnityEngine;

public class FVEQT_Emma_Ctl_B_1 : FVMothershipWeaponBase {
    public FVMotherShipWeapon m_weaponCom;
    public MapBattleBoatUVAnim m_anim;
    public FVShipWeaponDirComponent m_dir;
    public Vector3 curPos;
    public Vector3 targetPos;
    public GameObject m_shieldObjPrefab;
    public GameObject m_shieldObj;
    public GameObject m_shieldBrokenObjPrefab;
    public GameObject m_shieldBrokenObj;
    public GameObject m_weapon;
    public string m_shieldSound;
    public ShieldType m_shieldType;
    
    public override ShieldType shieldType
    {
        get{return m_shieldType;}
    }
    
    public override void  Init ( int  id  )
    {
        base.Init(id);
    }
    
    
    public override void  PlayAttack (){
        // A weapon component is already held and the troop is protected for this race, so the
        // shield already up is kept and nothing restarts.
        if(m_weaponCom != null && m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace))
        {
            return;
        }
        // The component is re-read from the mothership on each call. If protection for this race
        // already exists, m_weaponCom is nulled, so the null checks in EndAttack and OnDespawn
        // skip clearing protection this weapon never set.
        m_weaponCom = m_motherShip.m_weapon;
        if(m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace))
        {
            m_weaponCom = null;
            return;
        }
        
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
        
        // No move phase runs first; the shield is placed immediately.
        ShieldMoveEnd();
    }
    
    
    public override void  EndAttack (){
        DestroyShieldObj();
        if(m_weaponCom == null)
        {
            return;
        }
        // This clears the race's protection with a null weapon argument, whereas
        // EndAttackImmediately passes this.
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, null, m_id, ShieldType.None);
        // Unity's overloaded == treats a destroyed object as null. Once the 0.5 s Destroy has run,
        // a later EndAttack creates a fresh broken effect even though the field was never reset.
        if(m_shieldBrokenObj == null)
        {
            m_shieldBrokenObj = Instantiate(m_shieldBrokenObjPrefab) as GameObject;
            m_shieldBrokenObj.transform.position = m_motherShip.m_troopHandle.troopCenterPos;
            m_shieldBrokenObj.transform.rotation = Quaternion.Euler(0    ,m_weaponCom.m_handle.m_troopHandle.rotate   , 0);
            Destroy(m_shieldBrokenObj, 0.5f);
        }
    }
    
    public void DestroyShieldBrokenObj()
    {
        if(m_shieldBrokenObj != null)
        {
            Destroy(m_shieldBrokenObj);
        }
        m_shieldBrokenObj = null;
    }
    
    public void DestroyShieldObj()
    {
        if(m_shieldObj != null)
        {
            Destroy(m_shieldObj);
        }
        m_shieldObj = null;
    }
    
    /// <summary>
    /// This dereferences m_weaponCom without a check, so the caller must ensure it is set, as
    /// OnDespawn does.
    /// </summary>
    public void EndAttackImmediately()
    {
        DestroyShieldObj();
        DestroyShieldBrokenObj();
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);
        // Puts this object back at its weapon slot with zero local rotation and hides it if it is
        // a temporary instance.
        ShieldReturnEnd();
    }
    
    public override void  OnDespawn (object  sender , System.EventArgs  e  ){
        if(m_weaponCom != null)
        {
            EndAttackImmediately();
            m_weaponCom = null;
        }
        if(m_moveObj != null)
        {
            m_moveObj.SetActive(false);
        }
        DestroyShieldObj();
        DestroyShieldBrokenObj();
        m_isAttack = false;
    }
    
    
    public override void  OnSpawn (object  sender , System.EventArgs  e  ){
        base.OnSpawn(sender,e);
    }
    
    public void SetFilp( Quaternion q  ){
    }
    public void ResetFilp(){
    }
    
    /// <summary>
    /// Only slot 0 builds the shield, so a weapon with several slots produces a single shield. An
    /// existing shield object is reused rather than duplicated. Its bounce-damage child is shown
    /// only when IsFull.
    /// </summary>
    public void ShieldMoveEnd()
    {
        transform.rotation = Quaternion.Euler(0,m_weaponCom.m_handle.m_troopHandle.rotate, 0);
        if(m_id == 0)
        {
             if(m_shieldObj == null)
            {
                m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
            }
            FVEQT_Emma_Ctl_B_1_Shield shield = m_shieldObj.GetComponent<FVEQT_Emma_Ctl_B_1_Shield>();
            shield.m_bounceDamage.SetActive(IsFull);
            m_shieldObj.transform.rotation = Quaternion.Euler(0,m_weaponCom.m_handle.m_troopHandle.rotate, 0);
            m_shieldObj.transform.position = m_motherShip.m_troopHandle.troopCenterPos;
            // This registration with shieldType is what CheckIsBeProtect detects on the next
            // PlayAttack.
            m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(true, m_equRace, this, m_id, shieldType);
            SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);
        }
    }
    
    /// <summary>
    /// Lets outside code turn the shield; it does nothing while no shield exists.
    /// </summary>
    public override void SetShieldObjEulerAngles(Vector3 eulerAngles)
    {
        if(m_shieldObj != null)
        {
            m_shieldObj.transform.eulerAngles = eulerAngles;
        }
    }
    
    public void ShieldReturnEnd()
    {
        transform.localPosition = m_weaponCom.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0,0);
        if(m_isTemp){
            gameObject.SetActive(false);
        }
    }
    
    #region Debug
    
    public override void  PlayAttackDebug(){
        
        if(m_weaponCom == null)
        {
            m_weaponCom = m_motherShip.m_weapon;
        }
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
        
        ShieldMoveEndDebug();
    }
    
    public void ShieldMoveEndDebug()
    {
        // The debug shield goes to targetPos raised to this object's height, without troop
        // rotation or protection registration.
        if(m_id == 0)
        {
            m_shieldObj = Instantiate(m_shieldObjPrefab) as GameObject;
            m_shieldObj.transform.position = targetPos + new Vector3(0, transform.position.y, 0);
            SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);
        }
    }
    
    #endregion
}
