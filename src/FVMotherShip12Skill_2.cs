/*
 * On each interval tick, plays one reused bullet effect from shoot point 0 toward the first target
 * and asks the first target troop to refresh its buff display. CastSkill turns the ship and loads
 * the shot count. Update, or SelfUpdate when updates are passive, advances UpdateAttack.
 */
using UnityEngine;

public class FVMotherShip12Skill_2 : FVMotherShipSkillBase
{

    public GameObject m_bulletObj;
    public FVMotherShip12Skill_2()
    {
        
    }
    private void Awake()
    {
        InitBullet();
        InitShootObjBuffSize(6);
    }

    public void InitBullet()
    {
        m_bulletObj = Instantiate(debugShootObjPrefab) as GameObject;    //路径
        Transform _t = m_bulletObj.transform;
        _t.parent = m_shootPoint[0];
        _t.eulerAngles = Vector3.zero;
        _t.localPosition = Vector3.zero;
        m_bulletObj.SetActive(false);
    }
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        GameUtils.TrySetAcitve(m_bulletObj, false);
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
    }
    public override void CastSkill(int skillNum  = 0)
    {

        if (m_targets.Count <= 0)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        // Starting m_t at m_interval makes the first shot fire on the next update.
        m_t = m_interval;
    }
    void Update()
    {
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
    }
    #region 重载
    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateShootObjBuff();
    }
    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            --m_atkNum;
            PlayAttack();
        }
    }
    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;
        int index = 0;
        //声音
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        //射击
        m_bulletObj.transform.LookAt(m_targets[index]);
        // Turning the bullet off before turning it on restarts its effect, even if the last shot
        // is still showing.
        GameUtils.TrySetAcitve(m_bulletObj, false);
        GameUtils.TrySetAcitve(m_bulletObj, true);
        if (m_tTroop[0] != null)
            m_tTroop[0].CheckShipGroupBuffsShow(0);
    }
    public void SetShowSkillHpAnim(long delHp, Vector3 pos)
    {
    }

    #endregion
}
