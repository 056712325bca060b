/*
 * World-map point that only follows the ForDemoFakeBase spawn cycle: Awake calls init, and
 * spawning reactivates the mesh before the base spawn runs.
 */
using UnityEngine;

public class NPCAttackCityTowerPoint : ForDemoFakeBase
{
    private void Awake()
    {
        init();
    }

    void Update()
    {
        if (IsSpawned)
        {

        }
    }

    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
    }

    public override void ShowText()
    {
    }

    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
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
