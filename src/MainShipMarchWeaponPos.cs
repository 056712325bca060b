/*
 * Places battle weapon objects at per-part positions under a root and tracks them so they can be
 * despawned to the pool. CreatWeapon stores the march flag, despawns any previous weapons through
 * ClearWeapon, then calls the base CreatWeapon. The creatWeaponByType override fills m_weapon with
 * one object per position, initialising each with its slot index and move mode.
 */
using UnityEngine;
public class MainShipMarchWeaponPos : MainShipWeaponBase
{
    /// <summary>
    /// 武器根节点
    /// </summary>
    public GameObject m_weaponRoot;

    /// <summary>
    /// Read by creatWeaponByType to set each weapon's move mode; CreatWeapon assigns it before
    /// creation.
    /// </summary>
    public bool m_isMarch = true;

    public override void creatWeaponByType(MainShipEquData equData)
    {
        Vector3[] pos = GetWeaponPos((MSEquipPart)equData.part);
        int cnt = pos.Length;

        // The array length follows the position count, and a slot stays null when the spawned
        // object has no FVMothershipWeaponBase; ClearWeapon skips those slots.
        m_weapon = new FVMothershipWeaponBase[cnt];
        for (int i = 0; i < cnt; i++)
        {
            GameObject o = FVBattleConfig.GetMainShipWeapon(equData);
            // When no root is assigned, the weapon is parented to this object's transform instead.
            o.transform.parent = m_weaponRoot != null ? m_weaponRoot.transform : transform;
            o.transform.localPosition = pos[i];
            o.transform.localRotation = Quaternion.Euler(0, 0, 0);
            float tmpScale = 1.0f;
            o.transform.localScale = new Vector3(tmpScale, tmpScale, tmpScale);
            FVMothershipWeaponBase script = o.GetComponent<FVMothershipWeaponBase>();

            if (script != null)
            {
                script.Init(i);
                m_weapon[i] = script;
                script.SetMove(m_isMarch == true);
            }
        }
    }
    /// <summary>
    /// 清楚武器 回收资源
    /// </summary>
    public void ClearWeapon()
    {
        if (m_weapon != null)
        {
            int cnt = m_weapon.Length;
            for (int i = 0; i < cnt; i++)
            {
                FVMothershipWeaponBase script = m_weapon[i];
                if (script != null)
                {
                    PoolManager.Despawn(script.gameObject);
                }
            }
        }
        // Reset after despawning so a later clear does not despawn the same objects again.
        m_weapon = null;
    }
    /// <summary>
    /// 创建武器
    /// </summary>
    /// <param name="equData"></param>
    public void CreatWeapon(MainShipEquData equData,bool isMarch=true)
    {
        // Stored before clearing and base creation so newly built weapons read the current mode.
        m_isMarch = isMarch;
        // 检查是否存在老的实例武器（主要是回收对象）

        ClearWeapon();

        base.CreatWeapon(equData);
    }
}
