/*
 * Subscribes its spawn and despawn handlers to m_pool's events in Awake; both handlers have empty
 * bodies, so neither event runs any code here.
 */
using UnityEngine;
using System;


[AddComponentMenu("battle/boss_update/FVMonsterMotherShipControl")]
// 息壤之母
public class FVMonsterMotherShipControl : MonoBehaviour
{
    public PoolObject m_pool;

    public FVMotherShipHandle m_handle;

    public GameObject m_mesh;

    // 引用怪物基础
    public MonsterMotherShipBase m_shipBase;

    public void Awake()
    {
        m_pool.Spawned += OnSpawn;
        m_pool.Despawned += OnDespawn;
    }

    // 创建的时候调用
    public void OnSpawn(object sender, EventArgs e)
    {
    }

    // 回收的时候调用
    public void OnDespawn(object sender, EventArgs e)
    {
    }
}
