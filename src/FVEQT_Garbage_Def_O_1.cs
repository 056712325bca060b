/*
 * A missile weapon that fires in two delayed stages. PlayAttack plays the launch sound, shows
 * muzzle effects and starts an m_delyTime delay. DelyEnd starts a second m_delyTime2 delay that
 * calls HideWeaponSelfFx. For slot 0 it also configures the shared FVWeaponManAttack01 with bullet
 * type, targets and damage, then plays it. Init picks this slot's material and hides the effects.
 * Spawn and despawn clear the delay component so a pooled instance never runs an old callback.
 */
using UnityEngine;


public class FVEQT_Garbage_Def_O_1 : FVMothershipWeaponBase {
	public FVWeaponMove m_moveCom;
    public float m_delyTime = 3f;
    public float m_delyTime2 = 3f;
    public Vector3 curPos;
    public Vector3 targetPos;
    public FVWeaponManAttack01 m_attack;
    public FVWeaponDelyTime m_delyCom;
    public bool m_beIntercepted = false;
    public bool m_isEndAttack;
    public MissileType m_missileType;
    public GameObject FX_R;
    public GameObject FX_Spec_R;
    public GameObject FX_L;
    public GameObject FX_Spec_L;
    public  override MissileType  missileType {
        get{
            return m_missileType;
        }
    }
    public override void  PlayAttackDebug (){
        m_beIntercepted = false;
        m_isEndAttack = false;
        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
        Debug.Log("PlayAttackDebug start dely time===>" + Time.realtimeSinceStartup);
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        ShowFakeShoot();
        m_isEndAttack = true;
        m_delyCom.StartFvDelay(m_delyTime, new FVWeaponDelyTime.DelyEndCallback(DelyEndDebug));
    }
    
    /// <summary>
    /// Sets the slot material and hides the effects after base initialisation.
    /// </summary>
    public override void Init(int id)
    {
        base.Init(id);
        SetSelfMat();
        HideWeaponSelfFx();
    }
    
    public Material m_matL;
    public Material m_matR;
    public GameObject m_weapon;
    public void SetSelfMat()
    {
        // Slot 1 copies the left material and slot 0 the right; other ids keep theirs.
        if(m_id == 1)
        {
            m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matL);
        }
        else if(m_id == 0)
        {
            m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matR);
        }
    }
    
    public void ShowFakeShoot()
    {
        // Only the two main effects are checked; the special right effect must also be assigned.
        if(FX_R == null || FX_L == null)
        {
            return ;
        }
        // Slot 0 shows both right-side effects, and every other slot shows only the left one.
        if(m_id == 0)
        {
            FX_Spec_R.SetActive(true);
            FX_R.SetActive(true);
        }
        else
        {
            FX_L.SetActive(true);
        }
    }
    public void HideWeaponSelfFx()
    {
        if(FX_R == null || FX_L == null)
        {
            return ;
        }
        FX_Spec_R.SetActive(false);
        FX_R.SetActive(false);
        FX_L.SetActive(false);
    }
    public void DelyEndDebug()
    {
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        m_delyCom.StartFvDelay(m_delyTime2, new FVWeaponDelyTime.DelyEndCallback(HideWeaponSelfFx));
        
        if(m_id == 0)
        {
            
            FX_Spec_R.SetActive(false);
            m_attack.m_handle = m_motherShip;
            m_attack.Init();
            m_attack.m_atkNum = m_attack.m_attackTimes;
            m_attack.m_t = m_attack.m_interval;
            m_attack.m_delayT = -1;
            m_attack.PlayAttack();
            m_isEndAttack = true;
        }
    }
    
    public override void  PlayAttack (){
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        m_beIntercepted = false;
        // The flag ends true by the close of this method, so ClearTarget is not blocked during the
        // first delay.
        m_isEndAttack = false;
        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
        ShowFakeShoot();
        m_isEndAttack = true;
        m_delyCom.StartFvDelay(m_delyTime, new FVWeaponDelyTime.DelyEndCallback(DelyEnd));
    }
    
    public void DelyEnd()
    {
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        m_delyCom.StartFvDelay(m_delyTime2, new FVWeaponDelyTime.DelyEndCallback(HideWeaponSelfFx));
        if(m_id == 0)
        {
            m_beIntercepted = false;
            // The flag stays false until the next PlayAttack or OnSpawn, so ClearTarget keeps the
            // targets handed to m_attack.
            m_isEndAttack = false;
            curPos = m_shipWeapon.m_weaponCurPos[m_id];
            SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
            
            // Bullet type is forced here regardless of m_missileType.
            m_attack.m_missileType = MissileType.Bullet;
            m_attack.m_handle = m_motherShip;
            m_attack.Init();
            // Resets the attack component's shot count and timers before each volley.
            m_attack.m_atkNum = m_attack.m_attackTimes;
            m_attack.m_t = m_attack.m_interval;
            m_attack.m_delayT = -1;
            m_attack.m_targets = m_targets;
            m_attack.m_delHp = m_delHp;
            m_attack.m_tTroop = m_tTroop;
            m_attack.m_groupIndex = m_groupIndex;
            m_attack.PlayAttack();
        }
    }
    
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        // Drops any pending delay and callback so DelyEnd from an earlier use cannot fire.
        m_delyCom.m_isDelying = false;
        m_delyCom.m_delyEndCallback = null;
        m_isEndAttack = true;
        ClearTarget();
    }
    public override void ClearTarget()
    {
        if(m_isEndAttack)
        {
            base.ClearTarget();
        }
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        m_delyCom.m_isDelying = false;
        m_delyCom.m_delyEndCallback = null;
        HideWeaponSelfFx();
        base.OnDespawn(sender, e);
    }
}
