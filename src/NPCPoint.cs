/*
 * NPC map point of type 5. On spawn it resets its level label to 0 under the "Resource_Lv_Point"
 * key, then reactivates the mesh before the base spawn logic runs.
 */
using UnityEngine;

public class NPCPoint : ForDemoFakeBase
{
    private void Awake()
    {
        init();
        m_type = 5;
    }
    
    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
        SetLevelNumber(0, "Resource_Lv_Point");
        //用于动态创建对象的时候初始化数据
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    /// <summary>
    /// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
    /// </summary>
    public override void OnDespawn()
    {
        //用于回池之前的数据data清空
        if (mesh != null)
        {

        }

        base.OnDespawn();
    }
}
