/*
 * Treasure dig point: Awake runs init and sets type 6, and spawning shows a level-0 label before
 * activating the mesh and running the base spawn.
 */
using UnityEngine;

/// <summary>
/// 宝物挖掘点
/// </summary>
public class TreasurePoint : ForDemoFakeBase
{
    void Awake()
    {
        init();
        m_type = 6;
    }

    public override void OnSpawn()
    {
        SetLevelNumber(0, "Resource_Lv_Point");
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        if (mesh != null)
        {
        }
        base.OnDespawn();
    }
}
